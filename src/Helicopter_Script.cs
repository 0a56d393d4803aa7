/*
 * Each physics step reads the ground distance, the keyboard Vertical axis, VSliderValue,
 * HSliderValue and the static moveForward and moveBackward flags. It then eases the transform's
 * position and rotation toward targets with Lerp over Time.deltaTime. The sliders are drawn and
 * written in OnGUI, and Update keeps one tracker per fingerId in a dictionary, passing each touch
 * on and ending trackers whose finger has gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies the object by moving its transform directly from two on-screen sliders, the Vertical axis
/// and the Forward/Backward touch zones (one TouchTracker a finger), and lifts it when close to the
/// ground.
/// </summary>
[Serializable]
public class Helicopter_Script : MonoBehaviour
{
    public GameObject main_Rotor_GameObject;

    public GameObject tail_Rotor_GameObject;

    public float max_Rotor_Force;

    [NonSerialized]
    public static float max_Rotor_Velocity = 7200;

    [NonSerialized]
    public static bool main_Rotor_Active = true;

    [NonSerialized]
    public static bool tail_Rotor_Active = true;

    private float rotor_Velocity;

    private float rotor_Rotation;

    public float max_tail_Rotor_Force;

    public float max_Tail_Rotor_Velocity;

    private float tail_Rotor_Velocity;

    private float tail_Rotor_Rotation;

    public float forward_Rotor_Torque_Multiplier;

    public float sideways_Rotor_Torque_Multiplier;

    public int w;

    public int h;

    public float HSliderValue;

    public float VSliderValue;

    [NonSerialized]
    public static bool moveForward;

    [NonSerialized]
    public static bool moveBackward;

    private Dictionary<int, TouchTracker> trackers = new Dictionary<int, TouchTracker>();

    /// <summary>
    /// Values serialized from the Inspector replace these defaults after construction.
    /// </summary>
    public Helicopter_Script()
    {
        max_Rotor_Force = 22241.107f;
        max_tail_Rotor_Force = 15000f;
        max_Tail_Rotor_Velocity = 2200f;
        forward_Rotor_Torque_Multiplier = 0.5f;
        sideways_Rotor_Torque_Multiplier = 0.5f;
    }

    public virtual void Start()
    {
        // The screen size is cached once and used for the slider rectangles.
        w = Screen.width;
        h = Screen.height;
    }

    public Quaternion to;

    public virtual void FixedUpdate()
    {
        RaycastHit hit = new RaycastHit();
        // The ray starts one unit below the object and points straight down.
        Physics.Raycast(transform.position - Vector3.up, -Vector3.up, out hit);
        // Within 30 units of the ground the object rises by about 5 units per second. A missed ray
        // leaves hit at its default distance of 0, which also passes this test.
        if (hit.distance <= 30)
            transform.position = Vector3.Lerp(transform.position, transform.position + (Vector3.up * 5), Time.deltaTime);
        if (Input.GetAxis("Vertical") != 0)
        {
            print("vertical");
            transform.position = Vector3.Slerp(transform.position, transform.position
             + ((transform.forward * Input.GetAxis("Vertical")) * 15), Time.deltaTime);
        }

        // Lerping toward an offset v with t = deltaTime moves the object by v*deltaTime. With
        // VSliderValue at -1 that is +10 units per second along forward, or 0.2 units per 0.02 s
        // step.
        transform.position = Vector3.Lerp(transform.position, transform.position + ((transform.forward * VSliderValue) * -10), Time.deltaTime);
        // The touch zones push like the slider at its forward or backward end.
        if (moveForward)
            transform.position = Vector3.Lerp(transform.position, transform.position + (transform.forward * 10), Time.deltaTime);
        if (moveBackward)
            transform.position = Vector3.Lerp(transform.position, transform.position + (transform.forward * -10), Time.deltaTime);
        // The rotation components added here are quaternion values in -1..1, so the slider terms
        // set most of the angle. HSliderValue 1 aims at about -350 degrees of yaw and -15 of roll,
        // and VSliderValue 1 at -15 of pitch.
        to = Quaternion.Euler(transform.rotation.x + (VSliderValue * -15), transform.rotation.y + (HSliderValue * -350), transform.rotation.z + (HSliderValue * -15));
        // A factor of half the deltaTime eases the rotation slowly toward that target on each
        // step.
        transform.rotation = Quaternion.Lerp(transform.rotation, to, Time.deltaTime * 0.5f);
    }

    public virtual void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            TouchTracker tracker;
            if (trackers.TryGetValue(touch.fingerId, out tracker))
                tracker.Update(touch);
            else
                trackers[touch.fingerId] = new TouchTracker(touch, transform);
        }
        // A tracker that no touch marked this frame has lost its finger.
        foreach (TouchTracker tracker in new List<TouchTracker>(trackers.Values))
        {
            // The loop runs over a copied list, because removing from trackers while enumerating
            // its Values throws InvalidOperationException.
            if (!tracker.isDirty)
            {
                tracker.End();
                trackers.Remove(tracker.fingerId);
            }
            else
                tracker.Clean();
        }
    }

    public virtual void OnGUI()
    {
        // Both sliders range from -1 to 1 and keep their last value when released, so the object
        // keeps moving and turning until the thumb is dragged back.
        HSliderValue = GUI.HorizontalSlider(new Rect(w * 0.1f, h * 0.9f, w * 0.8f, h * 0.1f), HSliderValue, -1f, 1f);
        VSliderValue = GUI.VerticalSlider(new Rect(w * 0.9f, h * 0.1f, w * 0.1f, h * 0.8f), VSliderValue, -1f, 1f);
    }
}

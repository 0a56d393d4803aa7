/*
 * Flies this object through four waypoints in order, turning it slowly toward the current target
 * while moving it at a fixed speed. At the third waypoint it switches to the fourth, fires two
 * rocket objects one second apart, and fades a title rect in over seven seconds before loading the
 * main menu scene. The title label is drawn only while the static flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HelicopterAnim : MonoBehaviour
{
	public GameObject Pos1;
	public GameObject Pos2;
	public GameObject Pos3;
	public GameObject Pos4;
	public Transform MainRotor;
	public Transform TailRotor;
	public GameObject RocketPrefabR;
	public GameObject RocketPrefabL;
	public Transform RightWeapon;
	public Transform LeftWeapon;
	public Transform Target;
	public GUIStyle Title;
	public LTRect Titrect;
	/// <summary>
	/// Static, so one value is shared by every instance; Start resets it to false and OnGUI draws
	/// the title only when it is true.
	/// </summary>
	public static bool check;

	// Use this for initialization
	void Start()
	{
		check = false;
		// Centred rect: the 45% offset plus the 10% size spans 45% to 55% of the screen, e.g. x
		// 864 and width 192 on a 1920-wide screen.
		Titrect = new LTRect(Screen.width * 0.45f, Screen.height * 0.45f, Screen.width * 0.1f, Screen.height * 0.1f);
		FadeOutTitle();

		Title.fontSize = AppLevelData.GetFontSize(12);

		Target = Pos1.transform;
	}

	void OnGUI()
	{
		if (HelicopterAnim.check)
		{
			GUI.Label(Titrect.rect, "Gunship AirStrike", Title);

		}
	}

	public void FadeOutTitle()
	{
		LeanTween.alpha(Titrect, 0, 1.0f).setEase(LeanTweenType.easeOutQuad);
	}

	// Update is called once per frame
	void Update()
	{
		MainRotor.Rotate(Vector3.up * 20);
		// Each check uses a 2-unit radius. The chain moves Pos1 to Pos2 to Pos3 to Pos4, and no
		// branch tests Pos4, so that target stays.
		if (Vector3.Distance(transform.position, Pos1.transform.position) < 2)
		{
			Target = Pos2.transform;
		}
		else if (Vector3.Distance(transform.position, Pos2.transform.position) < 2)
		{
			Target = Pos3.transform;
		}
		else if (Vector3.Distance(transform.position, Pos3.transform.position) < 2)
		{
			Target = Pos4.transform;
			StartCoroutine(FireRockets());
			// Fades the rect to full alpha over 7 s, then loads the main menu when the tween
			// completes.
			LTDescr descr = LeanTween.alpha(Titrect, 1, 7f).setEase(LeanTweenType.easeInCirc);
			descr.setOnComplete(LoadMainMenu).setEase(LeanTweenType.easeOutQuad);
		}

		Vector3 positionB = Target.position;
		Quaternion rotationB = Quaternion.LookRotation(positionB - transform.position, Vector3.up);

		// At 60 fps the slerp factor is about 0.005 per frame, so turning lags well behind the
		// straight-line move.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotationB, Time.deltaTime * 0.3f);

		// Steps are capped at 915.5 units per second, about 15.3 per frame at 60 fps. MoveTowards
		// never overshoots and lands exactly on the target, so the 2-unit checks are still
		// reached.
		transform.position = Vector3.MoveTowards(transform.position, Target.position, Time.deltaTime * 915.5f);
	}
	public void LoadMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	/// <summary>
	/// Moves the referenced rocket objects to the weapon mounts and activates them, right first and
	/// left one second later; it does not instantiate them.
	/// </summary>
	public IEnumerator FireRockets()
	{
		Quaternion rotation = transform.rotation * Quaternion.Euler(0, 90, 0);
		RocketPrefabR.transform.position = RightWeapon.position;
		RocketPrefabL.transform.position = LeftWeapon.position;
		RocketPrefabR.SetActive(true);
		yield return new WaitForSeconds(1);
		RocketPrefabL.SetActive(true);
	}
}

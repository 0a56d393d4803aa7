/*
 * Follows one finger for the on-screen controls. The constructor records the first touch and,
 * through Begin, checks which control region it landed in, setting the matching static movement
 * flags on Helicopter_Script and remembering them locally. Update takes each new state of the
 * finger, re-asserts the fire flags on Helicopter_Weapon_Script and adds to totalTime. End clears
 * only the flags this tracker set.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchTracker
{
	public int fingerId;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	public bool forward;
	public bool backward;
	public bool fireRockets;
	public bool fireBullets;
	public TouchTracker(Touch firstTouch, Transform transform)
	{
		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		Begin(firstTouch);
		Update(firstTouch);
	}
	
	public virtual void Begin(Touch touch)
	{
		var Width = Screen.width;
		var Height = Screen.height;
		// Touch y counts from the bottom, but these Rects count from the top, so y is flipped: at
		// height 1000, a touch at y 200 becomes 800, inside the forward region's 720 to 850 band.
		var v = new Vector2(touch.position.x, Screen.height - touch.position.y);
		var ForwardRect = new Rect(Width * (4 / 100.0f), Height * (72 / 100.0f), Width * (13 / 100.0f), Height * (13 / 100.0f));
		var BackwardRect = new Rect(Width * (5.5f / 100.0f), Height * (87 / 100.0f), Width * (10 / 100.0f), Height * (10 / 100.0f));
		var FireRocketsRect = new Rect(Width * (73 / 100.0f), Height * (88 / 100.0f), Width * (10 / 100.0f), Height * (10 / 100.0f));
		var FireBulletsRect = new Rect(Width * (85 / 100.0f), Height * (86 / 100.0f), Width * (12 / 100.0f), Height * (12 / 100.0f));
		if (ForwardRect.Contains(v))
		{
			Helicopter_Script.moveForward = true;
			forward = true;
		}
		if (BackwardRect.Contains(v))
		{
			Helicopter_Script.moveBackward = true;
			backward = true;
		}
		if (FireBulletsRect.Contains(v))
		{
			fireBullets = true;
		}
		if (FireRocketsRect.Contains(v))
		{
			fireRockets = true;
		}
	}
	
	public virtual void Update(Touch touch)
	{
		this.touch = touch;
		isDirty = true;
		totalTime += Time.deltaTime;
		if (fireBullets)
		{
			Helicopter_Weapon_Script.fireBullets = true;
		}
		if (fireRockets)
		{
			Helicopter_Weapon_Script.fireRockets = true;
		}
	}
	
	public virtual void Clean()
	{
		isDirty = false;
	}
	
	public virtual void End()
	{
		if (forward)
		{
			forward = false;
			Helicopter_Script.moveForward = false;
		}
		if (backward)
		{
			backward = false;
			Helicopter_Script.moveBackward = false;
		}
		if (fireBullets)
		{
			fireBullets = false;
			Helicopter_Weapon_Script.fireBullets = false;
		}
		if (fireRockets)
		{
			fireRockets = false;
			Helicopter_Weapon_Script.fireRockets = false;
		}
		var Speed = touch.position - firstTouch.position;
		Speed /= totalTime;
	}
	
}

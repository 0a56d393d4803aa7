/*
 * When something enters its trigger, the rotor clears Helicopter_Script's static active flag for
 * "MainRotor" or "TailRotor", spawns the explosion prefab at its own pose and destroys its object.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotor_Destruction_Script : MonoBehaviour
{
	public string rotor_Name;
	public GameObject main_Body;
	public GameObject explosion_Prefab;
	public Helicopter_Script HeliScript;
	public virtual void Start()
	{
		HeliScript = (Helicopter_Script)main_Body.GetComponent("Helicopter_Script");
	}
	
	public virtual void OnTriggerEnter()
	{
		if ((rotor_Name == "MainRotor"))
		{
			Helicopter_Script.main_Rotor_Active = false;
		}
		else
		{
			if ((rotor_Name == "TailRotor"))
			{
				Helicopter_Script.tail_Rotor_Active = false;
			}
		}
		Instantiate(explosion_Prefab, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
}

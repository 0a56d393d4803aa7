using UnityEngine;
using System.Collections;

public class playerShowCase : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Each hit on an object named Terrain replays the animation and queues another sound.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
	if( collision.collider.name.Equals("Terrain") )
	   {
			animation.Play ();
			StartCoroutine("loadSound");
		}
	}

	IEnumerator loadSound(){
		yield return new WaitForSeconds(0.5f);
		audio.Play ();
		}
}

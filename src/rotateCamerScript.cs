using UnityEngine;

public class rotateCamerScript : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
		// 0.5 degrees per frame, so 30 degrees per second at 60 fps.
		transform.Rotate(-Vector3.up * 0.5f);
	}
}

using UnityEngine;

public class skipVedio : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		 // Escape, also the Android back key, loads scene index 1.
		 if(Input.GetKey(KeyCode.Escape))
			{
			Application.LoadLevel(1);
			}
	}
}

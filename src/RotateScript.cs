using UnityEngine;

public class RotateScript : MonoBehaviour {
public float Speed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation is per frame, not time-scaled, so speed varies with frame rate.
		transform.Rotate(0,Speed,0);
	}
}

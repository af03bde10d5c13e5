using UnityEngine;

public class RotateImage : MonoBehaviour {
public float rotateSpeed ;
	// Use this for initialization
	void Start () {
        // Loads scene index 1 in the background while this image spins.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,rotateSpeed);
	}
}

using UnityEngine;

public class RotateFlareHolder : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Spins on three local axes at 60, 30 and 12 degrees per second of scaled time.
        transform.Rotate(Vector3.down * Time.deltaTime * 60f);
        transform.Rotate(Vector3.left * Time.deltaTime * 30f);
        transform.Rotate(Vector3.back * Time.deltaTime * 12f);
    }
}

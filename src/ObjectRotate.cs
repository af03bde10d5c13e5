using UnityEngine;

/// <summary>
/// Spins the object about RotateAxis in local space at RotateSpeed degrees per second; e.g. 20
/// gives one turn every 18 seconds.
/// </summary>
public class ObjectRotate : MonoBehaviour
{
    private Transform mTransform;       //Used to cache the transform of the object
    public Vector3 RotateAxis = new Vector3(0f, 0f, -1f);
    public float RotateSpeed = 20f;
    void Awake()
    {
        //Cache the transform of the object so Unity doesn't need to look it up
        if (GetComponent<Transform>() != null && mTransform == null)
        {
            mTransform = transform;
        }
    }

    void Update()
    {
        //Rotate the object around RotateAxis at RotateSpeed degrees per second
        mTransform.Rotate(RotateAxis, RotateSpeed * Time.deltaTime);
    }
}

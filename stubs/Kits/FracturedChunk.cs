// Stand-in for the fracturing kit's FracturedChunk (not the kit): a chunk that an impact breaks off its
// object once, pushing it away from the impact point.
using UnityEngine;

public class FracturedChunk : MonoBehaviour
{
	bool isDetached;

	public void Impact(Vector3 position, float force, float radius, bool alsoImpactFreeChunks)
	{
		if (isDetached)
		{
			return;
		}
		isDetached = true;
		transform.parent = null;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body)
		{
			body.AddForce((transform.position - position).normalized * force, ForceMode.Impulse);
		}
	}
}

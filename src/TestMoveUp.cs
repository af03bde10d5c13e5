using UnityEngine;

/// <summary>
/// Lifts its object at Speed metres per second; a bottle under one breaks with no glass sound.
/// </summary>
public class TestMoveUp : MonoBehaviour
{
	public float Speed = 0.1f;

	void Update()
	{
		transform.position = transform.position + Vector3.up * Speed * Time.deltaTime;
	}
}

using UnityEngine;

/// <summary>
/// Moves a released hanging target down at Speed metres per second once StringDamage enables it.
/// </summary>
public class TargetMoveDown : MonoBehaviour
{
	public float Speed = 2f;

	void Update()
	{
		transform.position = transform.position + Vector3.down * Speed * Time.deltaTime;
	}
}

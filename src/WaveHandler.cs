using UnityEngine;

/// <summary>
/// Each wave is a child of the level's Waves object; children of EnemiesWave are its enemies and
/// PlayerPos is where the player stands.
/// </summary>
public class WaveHandler : MonoBehaviour
{
	// its a game object conatining Enemies
	public Transform PlayerPos;
	public GameObject EnemiesWave;


	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}

using UnityEngine;

/// <summary>
/// Per-level settings read by ScManager; keep LevelPassScore &lt;= GrayPointScore &lt;=
/// GoldenPointsScore so every star tier can be reached.
/// </summary>
public class LevelHandler : MonoBehaviour
{
    public static LevelHandler instance;
	// multiple Waves in each level
	public GameObject Waves;		

	public GameObject LevelDesign;


	// score required to complete level
	public int LevelPassScore;

	//score for golden star
	public int GoldenPointsScore;

	// time required to complete level
	public float LevelTime;

	// total number of bullets availbe to complete level
	public int NumberOfBullets;

	// number of bullets for gray star
	public int GrayPointScore;


    void Awake()
    {
        // The last level to wake overwrites this.
        instance = this;
    }
}

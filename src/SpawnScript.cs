/*
 * Data-only singleton: serializable named groups of target GameObject arrays, plus wait times, a
 * stop flag and a vector.
 */
using UnityEngine;

public class SpawnScript : GenericSingleton<SpawnScript>
{
    /// <summary>
    /// Serializable so groups show as editable inspector entries.
    /// </summary>
    [System.Serializable]
	public class EnemyGameObject
	{
        public string GroupName;
        public GameObject[] EnemyTarget ;

        public GameObject[] OtherTarget;

    }
	[Header("GameObjects")]
	public EnemyGameObject[] EnemyObject;

        public GameObject clones ;


    [Space]
    public int waitForSecond;
    public bool stop;

public float SpawnWait;
public float SpawnMostWait, SpawnLeastWait;
public Vector3 SpawnValues;
}

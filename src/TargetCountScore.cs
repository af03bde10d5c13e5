/*
 * Awake publishes a static instance; FnCountTarget hands Score to UiManager, which shows it and
 * adds it.
 */
using UnityEngine;

public class TargetCountScore : MonoBehaviour {
	public static TargetCountScore instance;
	public int Score;
	public GameObject Center;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public void FnCountTarget()
	{
		GenericSingleton<UiManager>.Instance.FnScoreShow (Score);
	}
}

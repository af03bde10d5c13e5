/*
 * Demo intro: if the component is enabled, GUIAnimSystemFREE's automatic animation is switched
 * off; then the named middle panel moves in, stays three seconds and moves out, and the next scene
 * loads.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class GA_FREE_Demo00 : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		if(this.enabled)
		{
			GUIAnimSystemFREE.Instance.m_AutoAnimation = false;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(ShowText(1f));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private IEnumerator ShowText(float Delay)
	{
		GameObject go = GameObject.Find("Panel (Middle Center)");
		if(go)
		{
			GUIAnimSystemFREE.Instance.MoveIn(go.transform, true);
		}
		yield return new WaitForSeconds(3f);

		if(go)
		{
			GUIAnimSystemFREE.Instance.MoveOut(go.transform, true);
		}
		// With the 1 s passed from Start, this waits 0.5 s of scaled game time.
		yield return new WaitForSeconds (Delay/2);
		UnityEngine.SceneManagement.SceneManager.LoadScene("GA FREE - Demo01 (960x600px)");
	}

}

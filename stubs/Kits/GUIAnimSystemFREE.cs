// Stand-in for the GUI animator kit's GUIAnimSystemFREE (not the kit): MoveIn shows an object and MoveOut
// hides it, each printing a line, with no tweening.
using System;
using UnityEngine;

public class GUIAnimSystemFREE : MonoBehaviour
{
	public bool m_AutoAnimation = true;

	// The scene's one animator system.
	public static GUIAnimSystemFREE Instance
	{
		get { return FindObjectOfType<GUIAnimSystemFREE>(); }
	}

	public void MoveIn(Transform trans, bool isProgramCalled)
	{
		trans.gameObject.SetActive(true);
		Console.WriteLine("GUI animation: " + trans.name + " moves in");
	}

	public void MoveOut(Transform trans, bool isProgramCalled)
	{
		Console.WriteLine("GUI animation: " + trans.name + " moves out");
		trans.gameObject.SetActive(false);
	}
}

using UnityEngine;

public class StringDamage : MonoBehaviour {
	public bool IsDamage;

	// Update is called once per frame
	void Update () {
		FnStringDamage ();
	}

	void FnStringDamage()
	{
		if (IsDamage) 
		{	
			// Every child gets its TargetMoveDown enabled and is detached, last first so the indices
			// don't shift; then this object hides.
			if (gameObject.transform.GetComponentInChildren<TargetMoveDown>()) {

				for (int i = gameObject.transform.childCount - 1; i >= 0; i--) {
					gameObject.transform.GetChild (i).GetComponentInChildren<TargetMoveDown>().enabled = true;
					gameObject.transform.GetChild (i).parent = null;
				}
				gameObject.SetActive (false);
			} else {
					// Objects without a TargetMoveDown are only hidden.
					gameObject.SetActive (false);
			}
		}
	}
}

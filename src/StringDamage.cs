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
			// Each pass re-enables a TargetMoveDown, detaches child i and hides this object.
			// Detaching shifts the child indices, so some children may be skipped.
			if (gameObject.transform.GetComponentInChildren<TargetMoveDown>()) {

				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetComponentInChildren<TargetMoveDown>().enabled = true;
					gameObject.transform.GetChild (i).parent = null;
					gameObject.SetActive (false);
				}
			} else {
					// Objects without a TargetMoveDown are only hidden.
					gameObject.SetActive (false);
			}
		}
	}
}

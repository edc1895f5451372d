using System.Collections;
using UnityEngine;

public class BpAnimationScript : MonoBehaviour {

	public GameObject arrow;
	public float arrowStep = 25f;
	float arrowAngle;
	ToolLockCount _ToolLockCount;

	void Start () {
		_ToolLockCount = FindObjectOfType<ToolLockCount> ();
	}

	// the needle rises a step
	IEnumerator MoveBpArrow () {
		arrowAngle -= arrowStep;
		iTween.RotateTo (arrow, iTween.Hash ("z", arrowAngle, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.1f);
	}

	// the needle goes back
	IEnumerator Reset () {
		arrowAngle = 0f;
		iTween.RotateTo (arrow, iTween.Hash ("z", 0f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.2f);
	}

	// the BP machine slides back and the next tool unlocks
	IEnumerator BPMachine_Back () {
		yield return new WaitForSeconds (0.5f);
		GetComponent<TweenPosition> ().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		_ToolLockCount.NextToolEnable ();
	}
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SuckerTouchToolTray : MonoBehaviour {

	public GameObject suckerPopup;
	public GameObject TransBg;
	ToolLockCount _ToolLockCount;

	void Start () {
		_ToolLockCount = FindObjectOfType<ToolLockCount> ();
	}

	// after the dirt is sucked: the popup slides back, the dim background hides, the next tool unlocks
	IEnumerator MoveBackSuckerPopup () {
		yield return new WaitForSeconds (1f);
		suckerPopup.GetComponent<TweenPosition> ().PlayReverse ();
		TransBg.GetComponent<Image> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		_ToolLockCount.NextToolEnable ();
	}
}

using System.Collections;
using UnityEngine;

public class ToolLockCount : MonoBehaviour {

	// lock number of the one tool the player may use now
	public int globalLockNo;
	// the tools in the order they unlock: tools[0] has lock number 1
	public GameObject[] tools = new GameObject[0];

	public void NextToolEnable () {
		globalLockNo++;
		if (globalLockNo <= tools.Length) {
			StartCoroutine (ScaleTools (tools [globalLockNo - 1]));
		}
	}

	IEnumerator ScaleTools (GameObject tool) {
		iTween.ScaleTo (tool, iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.2f);
		iTween.ScaleTo (tool, iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
	}
}

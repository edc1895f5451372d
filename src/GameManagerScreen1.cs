/*
 * Starts analytics under the name "GameManagerScreen1" and unlocks the first tool one second after
 * Start through Invoke. Invoke finds EnableFirstTool by its name string, so renaming that method
 * breaks the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScreen1 : MonoBehaviour {

	#region VARIABLES
	ToolLockCount _ToolLockCount;
	HintManager _HintManager;
	#endregion

	// Use this for initialization
	void Start () {
		FlurryAnalyticsCheck.StartFlurry ("GameManagerScreen1");
		_HintManager = FindObjectOfType<HintManager> ();
		_ToolLockCount = FindObjectOfType<ToolLockCount> ();
		Invoke ("EnableFirstTool",1);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void EnableFirstTool(){
		_ToolLockCount.NextToolEnable ();
	}



}

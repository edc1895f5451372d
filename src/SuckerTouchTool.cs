/*
 * Makes the object draggable by tag. BeginDrag picks it up only when it is tagged NotMove and
 * marks it Untagged, and Drag follows the pointer only while it is Untagged. EndDrag sends it back
 * to a fixed local rest position in 0.1 s and tags it NotMove, unless it is tagged SuckerStopTag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuckerTouchTool : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void BeginDrag () 
	{
		if (gameObject.tag == "NotMove") 
		{
			gameObject.tag = "Untagged";
			// A z of 10 puts the point 10 units in front of the main camera.
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		} 
	}

	public void Drag () 
	{
		if (gameObject.tag == "Untagged") 
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void EndDrag () 
	{
		if (gameObject.tag != "SuckerStopTag") 
		{	
			gameObject.tag = "NotMove";
			iTween.MoveTo(gameObject,iTween.Hash ("position", new Vector3(-219,-368,0), "time", 0.1f,"islocal", true,"easetype", iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash ("z", 0f, "time", 0.1f,"islocal", true,"easetype", iTween.EaseType.linear));
		}
	}		
}

/*
 * Moves a UI image with the pointer while it is dragged and tweens it back to returnPosition in
 * local space on release. Every drag handler does nothing once the object's tag is "Untagged".
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchTools4 : MonoBehaviour {

	public GameObject GameManager;

	private Image trayImage;
	private Image movingImage;

	public Vector3 returnPosition;

	// Use this for initialization
	void Start () {
		// Both fields hold the same Image, so ChangeImages leaves it enabled, because the later
		// assignment wins.
		movingImage = gameObject.GetComponent<Image> ();
		trayImage = gameObject.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BeginDrag () 
	{
		if(gameObject.tag != "Untagged")
		{
			movingImage.enabled = true;
			gameObject.transform.SetAsLastSibling();
		}
	}
	
	public void Drag () 
	{
		Debug.Log("TAG:"+gameObject.tag);
		if(gameObject.tag != "Untagged")
		{
			// The z of 10 is the distance in front of the camera at which the screen point is
			// placed.
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void EndDrag () 
	{
		if(gameObject.tag != "Untagged")
		{	
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.2,"islocal",true,"easetype",iTween.EaseType.linear));
		} 
	}

	public void ChangeImages()
	{
		movingImage.enabled = false;
		trayImage.enabled = true;
	}
}

/*
 * Lets a tray dress be dragged with the pointer and snaps it back on release. Items tagged
 * Untagged, which DressCollisionScript sets once a dress is worn, are ignored by both Drag and
 * EndDrag.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressUpTouchTools : MonoBehaviour {

	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	public Vector3 returnPosition;
	
	void Start () {
		trayImage = gameObject.GetComponent<Image>();
		
	}
	
	void Update () {
		
	}

	public void BeginDrag()
	{
	}

	public void Drag()
	{
        if (gameObject.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
	}

	public void EndDrag()
	{
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
            // Sets TrayDressTag just as the 0.2 s return tween ends. DressCollisionScript also
            // ignores items that iTween is still moving.
            Invoke("EnableTag", 0.2f);
        }
	}

    public void EnableTag()
    {
        gameObject.tag = "TrayDressTag";
    }
}

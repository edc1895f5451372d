/*
 * Drags a tagged UI image with the pointer and tweens it back to returnPosition on release;
 * objects tagged Untagged ignore all three drag calls. Start must run first, since BeginDrag and
 * ChangeImages use what it caches.
 */
using ChartboostSDK;
using TigerForge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TouchTools3 : MonoBehaviour {

	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	public Vector3 returnPosition;
	public int imageLockNo;
	ToolLockCount _toolLockCount;
	FinalScript _FinalScript;


	// Use this for initialization
	void Start () {
		_toolLockCount = GameManager.GetComponent<ToolLockCount>();
		trayImage = this.gameObject.GetComponent<Image>();
		// Both fields hold the same Image, so ChangeImages hides this object itself.
		movingImage = this.gameObject.GetComponent<Image>();
		_FinalScript = FindObjectOfType<FinalScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void BeginDrag()
	{
        print("globalLockNo : " + _toolLockCount.globalLockNo);
        print("imageLockNo : " + imageLockNo);
        if (this.gameObject.tag != ("Untagged"))
		{
			this.gameObject.transform.SetAsLastSibling();
		}

    }
	public void Drag()
	{
		if (this.gameObject.tag != ("Untagged"))
		{
			// The z of 10 sets the depth in front of the main camera used for the conversion.
			this.gameObject.transform.position = Camera.main.ScreenToWorldPoint
			(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}

	}
	public void EndDrag()
	{
		if (this.gameObject.tag != "Untagged")
		{
			// Because islocal is true, returnPosition is read relative to the parent.
			iTween.MoveTo(this.gameObject.gameObject, iTween.Hash("position", returnPosition,
			"time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}
	public void ChangeImages()
	{
		movingImage.enabled = false;
	}
}

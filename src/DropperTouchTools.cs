/*
 * Drives a dropper tool on a tray. Touches count only while the shared lock number matches this
 * tool's. The first touch starts a popup animation, and later touches swap the tray cap image for
 * a separate moving dropper that follows the pointer. On release, the moving dropper tweens back
 * to returnPosition, and 0.2 s later the images swap back. Hints for drops that
 * DropperOuterCollisionScript has not yet marked done are shown during a drag and hidden
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropperTouchTools : MonoBehaviour
{
	public GameObject GameManager;
    public GameObject movingDropperGO;
    public GameObject capGO;
	Image trayImage;
    Image movingImage;
    Image capImage;
	public Vector3 returnPosition;
	public int imageLockNo;
	ToolLockCount _toolLockCount;
    HandlingTags _HandlingTags;
    bool isFirst;
    /// <summary>
    /// This is static, so every dropper shares it. Drag moves nothing while it is false, although
    /// BeginDrag still swaps the images.
    /// </summary>
    public static bool isMovingDropperAllow;
    public Vector3 InitialBottlePosition;
    public Vector3 InitialCupPosition;
    public Vector3 bottlePosition;
    public Vector3 cupPosition;
    public GameObject hint1GO;
    public GameObject hint2GO;

    void Start ()
    {
		_HandlingTags = FindObjectOfType<HandlingTags>();
		_toolLockCount = GameManager.GetComponent<ToolLockCount> ();
		trayImage = gameObject.GetComponent<Image>();
        capImage = capGO.GetComponent<Image>();
        movingImage = movingDropperGO.GetComponent<Image>();
    }
    
	void Update ()
	{
	}

	public void BeginDrag ()
	{    
		print("globalLockNo : " + _toolLockCount.globalLockNo);
		print("imageLockNo : " + imageLockNo);
		if (_toolLockCount.globalLockNo == imageLockNo)
		{
            // The first accepted touch only starts EnableDropperPopupAnimation on HandlingTags and
            // does not begin a drag. Dragging is possible from the next touch on.
            if (!isFirst)
            {
                isFirst = true;
                _HandlingTags.StartCoroutine("EnableDropperPopupAnimation");
            }
            else if (gameObject.tag != "Untagged")
			{
				movingImage.enabled = true;
                capGO.GetComponent<Image>().enabled = false;
                gameObject.transform.SetAsLastSibling();
                HintsEnable();
            }
        }
	}

	public void Drag ()
	{ 
		if (_toolLockCount.globalLockNo == imageLockNo && gameObject.tag != "Untagged" && isMovingDropperAllow)
		{
            // The z value of 10 is the distance from the camera used to turn the pointer's screen
            // point into a world position.
            movingDropperGO.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
		}
	}

	public void EndDrag ()
	{
		if (gameObject.tag != "Untagged")
		{
            Debug.Log("EndDrag");
            iTween.MoveTo (movingDropperGO.gameObject, iTween.Hash ("position", returnPosition, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			Invoke ("ChangeImages", 0.2f);
		}
	}

	public void ChangeImages ()
	{
		movingImage.enabled = false;
        capGO.GetComponent<Image>().enabled = true;
        HintsDisable();
    }

    public void HintsEnable()
    {
        Debug.Log("isDrop1Done : " + DropperOuterCollisionScript.isDrop1Done);
        Debug.Log("isDrop2Done : " + DropperOuterCollisionScript.isDrop2Done);
        if (!DropperOuterCollisionScript.isDrop1Done)
        {
            hint1GO.GetComponent<Image>().enabled = true;
        }
        if (!DropperOuterCollisionScript.isDrop2Done)
        {
            hint2GO.GetComponent<Image>().enabled = true;
        }
    }

    public void HintsDisable()
    {
        // Only hints whose drop is not done are touched, so the hint of a completed drop keeps
        // whatever state it already has.
        if (!DropperOuterCollisionScript.isDrop1Done)
        {
            hint1GO.GetComponent<Image>().enabled = false;
        }
        if (!DropperOuterCollisionScript.isDrop2Done)
        {
            hint2GO.GetComponent<Image>().enabled = false;
        }
    }
}

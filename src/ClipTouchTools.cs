/*
 * Holds shared tuning values and preference keys, and runs a draggable tray tool on a UI canvas.
 * On start, ClipTouchTools reads saved unlock flags for clips 2 to 4 and retags the matching clip
 * in ClipCollisionScript.Clip1 so it can be used. It also hides the matching video icon. The drag
 * handlers act only while the object is tagged. BeginDrag shows a hint and raises the tool in draw
 * order, Drag follows the pointer, and EndDrag tweens it back to returnPosition. UnlockedItem
 * retags a clip and saves its unlock flag.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Constants
{
    /// <summary>
    /// Added as a suffix to the clip unlock keys, so with 3 the key for clip 2 becomes
    /// "Clip2UnlockChar3".
    /// </summary>
    public static int CHAR_NO = 3;

    public static int LEVEL_NO = 21;

    public static readonly string KEY_SOUND = "keysound";
    public static readonly string SFX_KEY_SOUND = "SfxKeySound";
    public static readonly string RATE_APP_URL = "https://play.google.com/store/apps/details?id=com.example.kids.nose.surgery";
    public static readonly string MORE_APP_URL = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static readonly string LEVEL_1_UNLOCK = "Level1Unlock";
    public static readonly string LEVEL_2_UNLOCK = "Level2Unlock";
    public static readonly string LEVEL_3_UNLOCK = "Level3Unlock";
    public static readonly string LEVEL_4_UNLOCK = "Level4Unlock";
    public static readonly string LEVEL_1_POP = "Level1Pop";
    public static readonly string LEVEL_2_POP = "Level2Pop";
    public static readonly string LEVEL_3_POP = "Level3Pop";
    public static readonly string LEVEL_4_POP = "Level4Pop";
    public static readonly string CLIP_2_UNLOCK = "Clip2UnlockChar";
    public static readonly string CLIP_3_UNLOCK = "Clip3UnlockChar";
    public static readonly string CLIP_4_UNLOCK = "Clip4UnlockChar";
}

public class ClipTouchTools : MonoBehaviour {

	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	public Vector3 returnPosition;
    ClipCollisionScript _ClipCollisionScript;
    VideoLockManager _VideoLockManager;
    string justNumbers;
    int stringToInt;
    public GameObject hint1GO;
    public GameObject hint2GO;
    Image hint1;
    Image hint2;
    void Start () {
        _ClipCollisionScript = FindObjectOfType<ClipCollisionScript>();
        _VideoLockManager = FindObjectOfType<VideoLockManager>();
        movingImage = gameObject.GetComponent<Image>();
        trayImage = gameObject.GetComponent<Image>();
        hint1 = hint1GO.GetComponent<Image>();
        hint2 = hint2GO.GetComponent<Image>();
        // Clip n maps to Clip1[n - 1] and videoIcon[n - 2]; for example, clip 2 uses Clip1[1] and
        // videoIcon[0]. Clip 1 has no saved flag here.
        if (MyUtils.GetBool(Constants.CLIP_2_UNLOCK + Constants.CHAR_NO))
        {
            _ClipCollisionScript.Clip1[1].tag = "TrayClip1Tag";
            _VideoLockManager.videoIcon[0].SetActive(false);
        }
        if (MyUtils.GetBool(Constants.CLIP_3_UNLOCK + Constants.CHAR_NO))
        {
            _ClipCollisionScript.Clip1[2].tag = "TrayClip1Tag";
            _VideoLockManager.videoIcon[1].SetActive(false);
        }
        if (MyUtils.GetBool(Constants.CLIP_4_UNLOCK + Constants.CHAR_NO))
        {
            _ClipCollisionScript.Clip1[3].tag = "TrayClip1Tag";
            _VideoLockManager.videoIcon[2].SetActive(false);
        }
    }

	void Update () {
		
	}

	public void BeginDrag(bool isToolB)
	{
        // A tool tagged "Untagged" is treated as retired, so it ignores all three drag events.
        if(gameObject.tag != "Untagged")
        {
            if (isToolB)
            {
                // Takes the clip number from the digits in the object name; "trayClip2" gives "2",
                // which becomes index 1. int.Parse throws if the name has no digits.
                justNumbers = new String(gameObject.name.Where(Char.IsDigit).ToArray());
                stringToInt = int.Parse(justNumbers);
                hint2.enabled = true;
                // Hides the clip's image only when a clip has collided and that clip still sits
                // under the tray object with the same number.
                if (ClipCollisionScript.Clip1Collided && _ClipCollisionScript.Clip1[stringToInt - 1].transform.IsChildOf(GameObject.Find("trayClip" + justNumbers).transform))
                {
                    _ClipCollisionScript.Clip1[stringToInt - 1].GetComponent<Image>().enabled = false;
                }
            } 
            else
            {
                hint1.enabled = true;
            }
            movingImage.enabled = true;
            // Moves the tool to the end of its parent's children so it draws above the sibling UI
            // elements.
            gameObject.transform.SetAsLastSibling();
        }
	}

	public void Drag()
	{
        if(gameObject.tag != "Untagged")
        {
            // A depth of 10 units from the camera sets the plane where the pointer position is
            // placed.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
	}

	public void EndDrag(bool isToolB)
	{
        if (gameObject.tag != "Untagged")
        {
            // Returns the tool to its tray slot in local space over 0.2 seconds, with linear
            // easing.
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
            print(isToolB);
            if (isToolB)
            {
                hint2.enabled = false;
            }
            else
            {
                hint1.enabled = false;
            }
        }
    }

	public void ChangeImages()
	{
		movingImage.enabled = false;
		trayImage.enabled = true;
	}

    public void UnlockedItem(int clipNo)
    {
        // clipNo is 1-based. Clip 1 is only retagged, while clips 2 to 4 also save their flag,
        // which Start reads back on the next load.
        _ClipCollisionScript.Clip1[clipNo - 1].tag = "TrayClip1Tag";
        if(clipNo == 2)
        {
            MyUtils.SetBool(Constants.CLIP_2_UNLOCK + Constants.CHAR_NO, true);
        }
        else if (clipNo == 3)
        {
            MyUtils.SetBool(Constants.CLIP_3_UNLOCK + Constants.CHAR_NO, true);
        }
        else if (clipNo == 4)
        {
            MyUtils.SetBool(Constants.CLIP_4_UNLOCK + Constants.CHAR_NO, true);
        }
    }
}

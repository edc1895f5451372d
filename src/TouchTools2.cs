/*
 * Drag handler variant where the tray stays in place and only its first child, the moving image,
 * follows the pointer and returns. The same lock rule applies: dragging needs globalLockNo to
 * equal imageLockNo and an object that is not Untagged. BeginDrag shows the moving image and level
 * hints, and ChangeImages, run 0.2 seconds after EndDrag starts the return tween, hides both
 * again.
 */
using ChartboostSDK;
using TigerForge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TouchTools2 : MonoBehaviour {

	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	public Vector3 returnPosition;
	public int imageLockNo;
	ToolLockCount _toolLockCount;
	/// <summary>
	/// Levels 10, 20 and 30 use only hint1GO; levels 11, 21 and 31 use up to three.
	/// </summary>
	public GameObject hint1GO, hint2GO, hint3GO;

	// Use this for initialization
	void Start () {
		_toolLockCount = GameManager.GetComponent<ToolLockCount>();
		trayImage = this.gameObject.GetComponent<Image>();
		movingImage = this.gameObject.transform.GetChild(0).GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void BeginDrag()
	{
        print("globalLockNo : " + _toolLockCount.globalLockNo);
        print("imageLockNo : " + imageLockNo);
        if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged")
		{
			// The tray sprite is not hidden here, so the tray stays visible while its copy is
			// dragged.
			movingImage.enabled = true;
			this.gameObject.transform.SetAsLastSibling();
            HintsEnable();
        }

    }
	public void Drag()
	{
        if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged")
        {
            // Only the child moves while the parent keeps its place, so returnPosition is a local
            // position for that child.
            this.gameObject.transform.GetChild(0).position = Camera.main.ScreenToWorldPoint
            (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }

            
    }
	public void EndDrag()
	{
        if (this.gameObject.tag != ("Untagged"))
        {
            // The tween time of 0.2 matches the Invoke delay below, so the moving image is hidden
            // only after it is back.
            iTween.MoveTo(this.gameObject.transform.GetChild(0).gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
            Invoke("ChangeImages", 0.2f);
        }
    }
	public void ChangeImages()
	{
		movingImage.enabled = false;
        HintsDisable();
	}


    // levels hints enable and disable
    public void HintsEnable()
    {
        
        if(Constants.LEVEL_NO == 10 || Constants.LEVEL_NO == 20 || Constants.LEVEL_NO == 30)
        {
            hint1GO.GetComponent<Image>().enabled = true;
        }
        else if(Constants.LEVEL_NO == 11 || Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 31)
        {
            // trayBud hints follow the three ear-bud done flags; any other tool name on these
            // levels uses the two dirt flags.
            if(this.gameObject.name == "trayBud")
            {
                if(EarBudCollisionScript.isEarbudDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = true;
                }
                if(EarBudCollisionScript.isEarbudDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = true;
                }
                if(EarBudCollisionScript.isEarbudDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = true;
                }
            }
            else {
                if (TissueDirtCollisionScript.isDirt1Finish == false)
                {
                    hint1GO.GetComponent<Image>().enabled = true;
                }
                if (TissueDirtCollisionScript.isDirt2Finish == false)
                {
                    hint2GO.GetComponent<Image>().enabled = true;
                }
            }
        }
    }

    public void HintsDisable()
    {
        
        Debug.Log("LEVEL_NO : " + Constants.LEVEL_NO);
        if (Constants.LEVEL_NO == 10 || Constants.LEVEL_NO == 20 || Constants.LEVEL_NO == 30)
        {
            hint1GO.GetComponent<Image>().enabled = false;
        }
        else if (Constants.LEVEL_NO == 11 || Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 31)
        {
            // Hints of steps already marked done are left untouched here, in the same way
            // HintsEnable skips them.
            if (this.gameObject.name == "trayBud")
            {
                if (EarBudCollisionScript.isEarbudDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = false;
                }
                if (EarBudCollisionScript.isEarbudDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = false;
                }
                if (EarBudCollisionScript.isEarbudDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = false;
                }
            }
            else if (this.gameObject.name == "trayTissue")
            {
                if (TissueDirtCollisionScript.isDirt1Finish == false)
                {
                    hint1GO.GetComponent<Image>().enabled = false;
                }
                if (TissueDirtCollisionScript.isDirt2Finish == false)
                {
                    hint2GO.GetComponent<Image>().enabled = false;
                }
            }
        }
    }
    
}

/*
 * Lets the player drag a tool out of a tray with the pointer and snaps it back on release. A drag
 * only starts or moves the tool when the shared ToolLockCount's globalLockNo equals this tool's
 * imageLockNo and the object is not Untagged, so tools become usable one step at a time. BeginDrag
 * swaps the tray sprite for the child moving sprite, starts the tool's effect and shows level
 * hints. Drag then runs repeatedly. EndDrag tweens the tool home and, after the same 0.2 seconds,
 * ChangeImages reverses each of those changes.
 */
using ChartboostSDK;
using TigerForge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TouchTools : MonoBehaviour {

	/// <summary>
	/// Must carry a ToolLockCount component; Start reads it from here, so leaving this unset fails
	/// at start-up.
	/// </summary>
	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	/// <summary>
	/// Position the tool tweens back to on release; the tween uses islocal, so this is relative to
	/// the parent.
	/// </summary>
	public Vector3 returnPosition;
	/// <summary>
	/// Step at which this tool becomes draggable; it is compared for equality with globalLockNo,
	/// not used as a minimum.
	/// </summary>
	public int imageLockNo;
	ToolLockCount _toolLockCount;
	SoundController _SoundController;
	/// <summary>
	/// Hint images shown while the tool is held; which ones are touched depends on
	/// Constants.LEVEL_NO and the tool's object name.
	/// </summary>
	public GameObject hint1GO, hint2GO, hint3GO, hint4GO;


	// Use this for initialization
	void Start () {
		_SoundController = FindObjectOfType<SoundController>();
		_toolLockCount = GameManager.GetComponent<ToolLockCount>();
		// Start needs the object's own Image as the tray sprite and its first child's Image as the
		// moving sprite; a different hierarchy throws here.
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

        // Both gates apply: the current step must equal this tool's number, and an Untagged object
        // is treated as inactive. Example: globalLockNo 2 with imageLockNo 3 leaves the tool in
        // the tray.
        if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged")
		{
			trayImage.enabled = false;
			movingImage.enabled = true;
			// Moving to the end of the parent's children makes the tool draw after, and so above,
			// its siblings in the UI.
			this.gameObject.transform.SetAsLastSibling();
			// Effects are chosen by exact object name, so renaming a tray object in the scene
			// drops its effect.
			if (this.gameObject.name == "trayDryer")
			{
				// The dryer particles sit on the first child of the moving image, hence the double
				// GetChild.
				this.gameObject.transform.GetChild(0).GetChild(0).GetComponent
				<EllipsoidParticleEmitter>().emit = true;
			}
            if (this.gameObject.name == "trayShower")
            {
                this.gameObject.transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Play();
            }
            if (this.gameObject.name == "trayLaser")
            {
                _SoundController.LaserSound();
            }

            HintsEnable();
        }

    }
	public void Drag()
	{
        if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged")
        {
            // The pointer's screen position is converted at a depth of 10 units from the camera,
            // so the tool follows the pointer on a plane that distance away.
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3
            (Input.mousePosition.x, Input.mousePosition.y, 10));
        }
        
    }
	public void EndDrag()
	{
		// Release is gated only on the tag, not on the lock number, so any tagged tool tweens
		// home.
		if (this.gameObject.tag != ("Untagged"))
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition,
			"time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
			// The 0.2 s delay matches the tween time, so sprites and effects switch back only once
			// the tool has reached returnPosition.
			Invoke("ChangeImages", 0.2f);
		}

	}
	/// <summary>
	/// Undoes BeginDrag: restores the tray sprite, stops the dryer, shower or laser effect, and
	/// hides the hints.
	/// </summary>
	public void ChangeImages()
	{
		movingImage.enabled = false;
		trayImage.enabled = true;
		if (this.gameObject.name == "trayDryer")
		{
			this.gameObject.transform.GetChild(0).GetChild(0).GetComponent
				<EllipsoidParticleEmitter>().emit = false;
		}
        if (this.gameObject.name == "trayShower")
        {
            this.gameObject.transform.GetChild(0).GetChild(0).GetComponent
                <ParticleSystem>().Stop();
        }
        if (this.gameObject.name == "trayLaser")
        {
            _SoundController.laser.Stop();
        }

        HintsDisable();
    }

    //levels hints enable and disable
    public void HintsEnable()
    {
        
        // Hints are keyed by level number and tool name; levels other than 10, 11, 20, 30, 40 and
        // 41 show none.
        if (Constants.LEVEL_NO == 10)
        {
            if (this.gameObject.name == "trayTowel" || this.gameObject.name == "trayTissue" || this.gameObject.name == "trayDryer")
            {
                hint1GO.GetComponent<Image>().enabled = true;
                hint2GO.GetComponent<Image>().enabled = true;
            }
        }
        else if (Constants.LEVEL_NO == 11)
        {
            if (this.gameObject.name == "trayShower")
            {
                hint1GO.GetComponent<Image>().enabled = true;
                hint2GO.GetComponent<Image>().enabled = true;
            }
        }
        else if(Constants.LEVEL_NO == 20)
        {
            if (gameObject.name == "trayTweezer")
            {
                hint1GO.GetComponent<Image>().enabled = true;
                hint2GO.GetComponent<Image>().enabled = true;
                hint3GO.GetComponent<Image>().enabled = true;
                hint4GO.GetComponent<Image>().enabled = true;
            }
            else if (gameObject.name == "trayBp")
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }
        }
        else if(Constants.LEVEL_NO == 30)
        {
            if (gameObject.name == "trayBp")
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }
        }
        else if(Constants.LEVEL_NO == 40)
        {
            if(gameObject.name == "trayBrush")
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }
            else if(gameObject.name == "trayGel")
            {
                // For tools with several target spots, a hint shows only for spots whose static
                // done flag is still false, so finished spots get no hint.
                if (GelCollisionScript.isGelDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = true;
                }
                if (GelCollisionScript.isGelDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = true;
                }
                if (GelCollisionScript.isGelDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = true;
                }
                if (GelCollisionScript.isGelDone4 == false)
                {
                    hint4GO.GetComponent<Image>().enabled = true;
                }
            }
        }
        else if(Constants.LEVEL_NO == 41)
        {
            if(gameObject.name == "traySalt")
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }
            else if(gameObject.name == "trayLaser")
            {
                if (LaserCollisionScript.isLaserDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = true;
                }
                if (LaserCollisionScript.isLaserDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = true;
                }
                if (LaserCollisionScript.isLaserDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = true;
                }
                if (LaserCollisionScript.isLaserDone4 == false)
                {
                    hint4GO.GetComponent<Image>().enabled = true;
                }
            }
        }
    }

   public void HintsDisable()
    {
        // Mirrors HintsEnable branch for branch; both must be edited together, or a hint switched
        // on at drag start stays visible.
        if (Constants.LEVEL_NO == 10)
        {
            if (this.gameObject.name == "trayTowel" || this.gameObject.name == "trayTissue" || this.gameObject.name == "trayDryer")
            {
                hint1GO.GetComponent<Image>().enabled = false;
                hint2GO.GetComponent<Image>().enabled = false;
            }
        }
        else if (Constants.LEVEL_NO == 11)
        {
            if (this.gameObject.name == "trayShower")
            {
                hint1GO.GetComponent<Image>().enabled = false;
                hint2GO.GetComponent<Image>().enabled = false;
            }
        }
        else if (Constants.LEVEL_NO == 20)
        {
            if (gameObject.name == "trayTweezer")
            {
                hint1GO.GetComponent<Image>().enabled = false;
                hint2GO.GetComponent<Image>().enabled = false;
                hint3GO.GetComponent<Image>().enabled = false;
                hint4GO.GetComponent<Image>().enabled = false;
            }
            else if (gameObject.name == "trayBp")
            {
                hint1GO.GetComponent<Image>().enabled = false;
            }
        }
        else if (Constants.LEVEL_NO == 30)
        {
            if (gameObject.name == "trayBp")
            {
                hint1GO.GetComponent<Image>().enabled = false;
                
            }
        }
       
        else if (Constants.LEVEL_NO == 40)
        {
            if (gameObject.name == "trayBrush")
            {
                hint1GO.GetComponent<Image>().enabled = false;
            }
            else if (gameObject.name == "trayGel")
            {
                // The same done flags gate hiding, so a hint whose spot became done during this
                // drag is not switched off here.
                if (GelCollisionScript.isGelDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = false;
                }
                if (GelCollisionScript.isGelDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = false;
                }
                if (GelCollisionScript.isGelDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = false;
                }
                if (GelCollisionScript.isGelDone4 == false)
                {
                    hint4GO.GetComponent<Image>().enabled = false;
                }
            }
        }
        else if (Constants.LEVEL_NO == 41)
        {
            if (gameObject.name == "traySalt")
            {
                hint1GO.GetComponent<Image>().enabled = false;
            }
            else if (gameObject.name == "trayLaser")
            {
                if (LaserCollisionScript.isLaserDone1 == false)
                {
                    hint1GO.GetComponent<Image>().enabled = false;
                }
                if (LaserCollisionScript.isLaserDone2 == false)
                {
                    hint2GO.GetComponent<Image>().enabled = false;
                }
                if (LaserCollisionScript.isLaserDone3 == false)
                {
                    hint3GO.GetComponent<Image>().enabled = false;
                }
                if (LaserCollisionScript.isLaserDone4 == false)
                {
                    hint4GO.GetComponent<Image>().enabled = false;
                }
            }
            
        }
    }
}

/*
 * Drag handler variant for tools without a separate moving sprite: the whole object follows the
 * pointer and tweens back to returnPosition. Dragging is allowed only when globalLockNo equals
 * imageLockNo and the object is not Untagged. For trayMachine the trimmer sound runs from
 * BeginDrag until ChangeImages, which EndDrag schedules 0.2 seconds later along with hiding the
 * hints.
 */
using ChartboostSDK;
using TigerForge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TouchTools5 : MonoBehaviour {

	public GameObject GameManager;
	Image trayImage;
	Image movingImage;
	public Vector3 returnPosition;
	public int imageLockNo;
	ToolLockCount _toolLockCount;
	SoundController _SoundController;
	public GameObject hint1GO, hint2GO;


	// Use this for initialization
	void Start () {
		_SoundController = FindObjectOfType<SoundController>();
		_toolLockCount = GameManager.GetComponent<ToolLockCount>();
		// Only the tray Image is looked up; this variant needs no child image.
		trayImage = this.gameObject.GetComponent<Image>();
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
			
			this.gameObject.transform.SetAsLastSibling();
            // Only the object named trayMachine plays, and later stops, the trimmer sound.
            if (this.gameObject.name == "trayMachine")
            {
                _SoundController.TrimmerSound();
            }

            HintsEnable();
        }
	}
	public void Drag()
	{
        if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged")
        {
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3
			(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }
	public void EndDrag()
	{
        if (this.gameObject.tag != "Untagged")
        {
			iTween.MoveTo(this.gameObject.gameObject, iTween.Hash("position", returnPosition,
			"time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
			// The delay equals the 0.2 s tween, so the sound stops and hints hide once the tool is
			// home.
			Invoke("ChangeImages", 0.2f);

        }
	}
	public void ChangeImages()
	{
        if (this.gameObject.name == "trayMachine")
        {
            _SoundController.trimmer.Stop();
        }
        HintsDisable();
	}



    //level comman : 21,31,30,40
    //level hints enable and disable
    public void HintsEnable()
    {
        // Levels 21 and 31 gate each hint on its hair done flag, levels 30 and 40 always use
        // hint1GO, and other levels show nothing.
        if(Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 31)
        {
            if (HairMachineCollisionScript.isHairDone1 == false)
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }
            if (HairMachineCollisionScript.isHairDone2 == false)
            {
                hint2GO.GetComponent<Image>().enabled = true;
            }
        }
        else if(Constants.LEVEL_NO == 30 || Constants.LEVEL_NO == 40)
        {
            hint1GO.GetComponent<Image>().enabled = true;
        }
    }

    public void HintsDisable()
    {
        Debug.Log("LEVEL_NO : " + Constants.LEVEL_NO);
        if (Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 31)
        {
            if (HairMachineCollisionScript.isHairDone1 == false)
            {
                hint1GO.GetComponent<Image>().enabled = false;
            }
            if (HairMachineCollisionScript.isHairDone2 == false)
            {
                hint2GO.GetComponent<Image>().enabled = false;
            }
        }   
        else if (Constants.LEVEL_NO == 30 || Constants.LEVEL_NO == 40)
        {
            hint1GO.GetComponent<Image>().enabled = false;
        }
    }
}

/*
 * Lets a tray tool be dragged only while ToolLockCount.globalLockNo equals this tool's imageLockNo
 * and its tag is not Untagged. Starting a drag hides the tray image, shows movingInjection and, on
 * levels 21 and 41, shows hint images. Releasing tweens the tool back to returnPosition, then
 * restores the images and hides the hints. Which hints appear depends on the shared
 * InjectionCollisionScript done flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class InjectionTouchTools : MonoBehaviour
{
    public GameObject GameManager;
    public GameObject movingInjection;
    Image trayImage;
    public Vector3 returnPosition;
    private ToolLockCount _toolLockCount;
    public int imageLockNo;
    public GameObject hint1GO;
    public GameObject hint2GO;

    void Start()
    {
        _toolLockCount = GameManager.GetComponent<ToolLockCount>();
        trayImage = gameObject.GetComponent<Image>();
    }

    void Update()
    {
    }

    public void BeginDrag()
    {
        print("globalLockNo : " + _toolLockCount.globalLockNo);
        print("imageLockNo : " + imageLockNo);

        if (_toolLockCount.globalLockNo == imageLockNo && gameObject.tag != "Untagged")
        {
            trayImage.enabled = false;
            movingInjection.SetActive(true);
            // The last sibling draws on top of the other UI elements under the same parent.
            gameObject.transform.SetAsLastSibling();

            HintsEnable();

        }
    }

    public void Drag()
    {
        if (_toolLockCount.globalLockNo == imageLockNo && gameObject.tag != "Untagged")
        {
            // The z of 10 is the distance in front of Camera.main at which ScreenToWorldPoint
            // places the pointer.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void EndDrag()
    {
        // Unlike BeginDrag and Drag, this checks only the tag and not the lock number.
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
            // The delay matches the 0.2-second return tween.
            Invoke("ChangeImages", 0.2f);
        }
    }

    public void ChangeImages()
    {
        movingInjection.SetActive(false);
        trayImage.enabled = true;
        HintsDisable();

    }
    public void HintsEnable()
    {
        if (Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 41)
        {
            Debug.Log(gameObject.name);
            // On trayInjection, a hint stays hidden once its injection is done, so only hints for
            // unfinished injections appear.
            if (gameObject.name == "trayInjection")
            {
                if (!InjectionCollisionScript.isInjectionDone1)
                {
                    hint1GO.GetComponent<Image>().enabled = true;
                }
                if (!InjectionCollisionScript.isInjectionDone2)
                {
                    {
                        hint2GO.GetComponent<Image>().enabled = true;
                    }
                }
            }
            else if (gameObject.name == "trayXray")
            {
                hint1GO.GetComponent<Image>().enabled = true;
            }

        }

    }
    public void HintsDisable()
    {   
        Debug.Log("LEVEL_NO : " + Constants.LEVEL_NO);
        if (Constants.LEVEL_NO == 21 || Constants.LEVEL_NO == 41)
        {

            // Uses the same done checks as HintsEnable, so it hides the hints HintsEnable showed
            // as long as the flags have not changed in between.
            if (gameObject.name == "trayInjection")
            {
                if (!InjectionCollisionScript.isInjectionDone1)
                {
                    hint1GO.GetComponent<Image>().enabled = false;
                }
                if (!InjectionCollisionScript.isInjectionDone2)
                {
                    {
                        hint2GO.GetComponent<Image>().enabled = false;
                    }
                }
            }
            else if (gameObject.name == "trayXray")
            {
                hint1GO.GetComponent<Image>().enabled = false;
            }

        }
    }
}

/*
 * Lets a tool image be dragged with the pointer while its tag is anything other than "Untagged",
 * which the collision scripts use to lock a tool. A drag brings it to the front, follows the
 * mouse, and on release tweens it back to returnPosition. The handlers are public so UI drag
 * events can call them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonesTouchTools : MonoBehaviour
{
    public GameObject GameManager;
    Image trayImage;
    Image movingImage;
    public Vector3 returnPosition;
    private ToolLockCount _toolLockCount;

    void Start()
    {
        _toolLockCount = GameManager.GetComponent<ToolLockCount>();
        trayImage = gameObject.GetComponent<Image>();
        movingImage = gameObject.GetComponent<Image>();
    }

    void Update()
    {
    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            // Moving it to the last sibling makes the UI draw it above its siblings while it is
            // dragged.
            gameObject.transform.SetAsLastSibling();
        }
    }

    public void Drag()
    {
        if (gameObject.tag != "Untagged")
        {
            // The z of 10 gives a world point 10 units in front of the main camera, so the tool
            // stays visible instead of landing on the camera plane.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject.gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    public void ChangeImages()
    {
        movingImage.enabled = false;
    }
}

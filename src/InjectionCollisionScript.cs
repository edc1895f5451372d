/*
 * Handles an injection target that the tray syringe is dropped onto. On a trigger hit it disables
 * the target, locks the syringe's parent, moves the syringe under the target's parent, rotates it
 * to 192 degrees, slides it to a slot for this target, and sets flags that InjectionPointerDown
 * reads. The public static count and done flags are shared by every target.
 */
using UnityEngine;
using UnityEngine.UI;

public class InjectionCollisionScript : MonoBehaviour
{
    private InjectionPointerDown _InjectionPointerDown;
    public static int count;
    public static bool isInjectionDone1;
    public static bool isInjectionDone2;

    void Start()
    {
        _InjectionPointerDown = FindObjectOfType<InjectionPointerDown>();
        count = 0;
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        // The check is on the collider's parent, so a syringe whose holder is still tweening is
        // ignored.
        if (gameObject.tag == "InjectionCollideTag" && collider.tag == "TrayInjectionTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {

            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            // The parent is untagged before the syringe is reparented away from it, so the old
            // holder is the one that stops matching.
            collider.transform.parent.tag = "Untagged";
            collider.transform.parent = gameObject.transform.parent;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            count++;

            iTween.RotateTo(collider.gameObject, iTween.Hash("z", 192f, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
            _InjectionPointerDown.isCollide = true;
            // A target named injectionDirt1 uses the first slot and flags; any other name falls
            // through to the second.
            if (gameObject.name == "injectionDirt1")
            {
                _InjectionPointerDown.isCollide1 = true;
                isInjectionDone1 = true;

                iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-27.0f, 73.0f, 0.0f), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

            }
            else
            {
                _InjectionPointerDown.isCollide2 = true;
                isInjectionDone2 = true;
                iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-8.0f, 81.0f, 0.0f), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
            }

        }
    }
}

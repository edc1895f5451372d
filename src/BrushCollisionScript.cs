/*
 * Runs the brush step: when the tray brush is dropped on this target, it is reparented here and
 * posed beside an enlarged Character, animated for five seconds, then handed back to trayBrush
 * before the next tool is unlocked. OnTriggerEnter2D starts a chain of coroutines (EnableAnimator,
 * then ScaleDownCharacter, then MoveBackTool), each of which waits and then starts the next. The
 * whole sequence ends about 7.9 seconds after the drop (5.5 + 0.5 + 1.92 s of waits). It uses the
 * ParticlesManager and ToolLockCount that Start finds in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrushCollisionScript : MonoBehaviour
{

    /// <summary>
    /// Found in Start; its NextToolEnable is called as the last step of MoveBackTool.
    /// </summary>
    private ToolLockCount _ToolLockCount;
    public GameObject Character;
    public GameObject trayBrush;
    private ParticlesManager _ParticlesManager;

    // Use this for initialization
    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        // iTween.Count on the dragged brush's parent must be zero, so a drop made while that
        // object is still tweening is ignored.
        if (gameObject.tag == "BrushCollideTag" && collider.tag == "TrayBrush" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {

            collider.transform.parent.tag = "Untagged";

            // Disabling both colliders stops this trigger from firing again for the same brush
            // while the sequence runs.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;


            // Reparenting comes before the tweens because they use islocal, so their positions are
            // in this object's local space.
            collider.transform.parent = gameObject.transform;

            // The Character moves to (14, -340) and grows to 1.4 over 0.4 s; ScaleDownCharacter
            // later returns it to (14, -211) and scale one.
            iTween.MoveTo(Character.gameObject, iTween.Hash(
                     "position", new Vector3(14, -340, 0),
                     "time", 0.4f,
                     "islocal", true,
                     "easetype", iTween.EaseType.linear));

            iTween.ScaleTo(Character.gameObject, iTween.Hash(

                    "scale", new Vector3(1.4f,1.4f,1.4f),
                    "time", 0.4f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear));

            // The scale, rotation and move on the brush all share the 0.4 s duration, so the brush
            // settles into its pose at the same moment as the Character.
            iTween.ScaleTo(collider.gameObject, iTween.Hash(

                    "scale", new Vector3(0.78f, 0.78f, 0.78f),
                    "time", 0.4f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear));

            iTween.RotateTo(collider.gameObject, iTween.Hash(

                    "z", 47.0f,
                    "time", 0.4f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear));

                iTween.MoveTo(collider.gameObject, iTween.Hash(
                     "position", new Vector3(-124.0f, 89.0f, 0),
                     "time", 0.4f,
                     "islocal", true,
                     "easetype", iTween.EaseType.linear));

            StartCoroutine(EnableAnimator(collider.gameObject));
        }
    }

    /// <summary>
    /// The 0.5 s wait lets the 0.4 s tweens finish before the Animator runs for 5 s; the particles
    /// are then finished on this object.
    /// </summary>
    IEnumerator EnableAnimator(GameObject image)
    {
        yield return new WaitForSeconds(0.5f);

        image.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(5f);

        image.GetComponent<Animator>().enabled = false;
        _ParticlesManager.FinishParticlesPlay(gameObject, 0);

        StartCoroutine(ScaleDownCharacter(image.gameObject));     
    }

    IEnumerator ScaleDownCharacter(GameObject image)
    {
        // The 0.4 s wait below matches the reverse tweens, so MoveBackTool starts only after the
        // Character is back at its normal size.
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(Character.gameObject, iTween.Hash(
                     "position", new Vector3(14, -211, 0),
                     "time", 0.4f,
                     "islocal", true,
                     "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(Character.gameObject, iTween.Hash(

                    "scale", Vector3.one,
                    "time", 0.4f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.4f);

        StartCoroutine(MoveBackTool(image.gameObject));

    }

    IEnumerator MoveBackTool(GameObject image)
    {
        yield return new WaitForSeconds(0.41f);

        // The brush goes back under trayBrush with its local position and scale reset, so it sits
        // at the tray's origin.
        image.transform.parent = trayBrush.transform;

        image.transform.localPosition = Vector3.zero;
        image.transform.localScale = Vector3.one;

        // The 0.1 s delay plus 0.4 s tween is 0.5 s, and the 0.51 s wait below covers it before
        // the images are swapped.
        iTween.MoveTo(trayBrush.gameObject, iTween.Hash(

            "position", new Vector3(-168, -5, 0),
            "time", 0.4f,
            "delay", 0.1f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));


        yield return new WaitForSeconds(0.51f);

        trayBrush.GetComponent<Image>().enabled = true;

        image.GetComponent<Image>().enabled = false;

        GetComponent<Image>().enabled = false;


        yield return new WaitForSeconds(1f);

        // One second after the image swap, this image is disabled again and the next tool is
        // unlocked.
        GetComponent<Image>().enabled = false;


        // new tool lock

        _ToolLockCount.NextToolEnable();

    }
}

/*
 * Runs the final sucker step: each target hit by the tray sucker plays a timed sequence in which
 * the target's content is shrunk into the tool. After four targets the scene fades and FinalScene
 * loads. OnTriggerEnter2D starts ChangeParentOfGO, which hands off to MoveBackTool. The static
 * count is shared by every target, and each instance's Start resets it to zero. Position, rotation
 * and both timings are set per target in the inspector.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SuckerCollisionChar2Script : MonoBehaviour
{
    public Vector3 position;
    public float rotation;
    public float scaleOut;
    public float scalePos;
    private static int count;
    public GameObject SuckerGO;
    public GameObject TransBg;

    private Fade _Fade;
    private SoundController _SoundController;

    void Start()
    {

        _SoundController = FindObjectOfType<SoundController>();
        _Fade = FindObjectOfType<Fade>();
        count = 0;

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        // Unlike the other tools, the tween check is on the collider's own object, since the
        // sucker is moved directly.
        if (gameObject.tag == "SuckerStopTag" && collider.tag == "TraySuckerTag" && iTween.Count(collider.gameObject) <= 0)
        {
            // Untagging the sucker blocks further hits until MoveBackTool restores TraySuckerTag.
            collider.tag = "Untagged";
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            // The tool shares the target's parent, so the inspector position and rotation are in
            // that parent's local space.
            collider.transform.parent = gameObject.transform.parent;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", position, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

            iTween.RotateTo(collider.gameObject, iTween.Hash("z", rotation, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

            StartCoroutine(ChangeParentOfGO(collider.gameObject));
        }
    }


    IEnumerator ChangeParentOfGO(GameObject image)
    {

        yield return new WaitForSeconds(0.25f);
        gameObject.GetComponent<TweenRotation>().enabled = true;
        yield return new WaitForSeconds(2.0f);
        // The target's first child is handed to the tool, so the following tweens move it toward
        // the tool's local origin.
        gameObject.transform.GetChild(0).parent = image.transform;
        gameObject.GetComponent<TweenRotation>().enabled = false;
        yield return new WaitForSeconds(0.01f);

        // Moving to Vector3.zero in local space pulls the content into the tool's pivot while
        // ScaleTo shrinks it, over scalePos and scaleOut seconds respectively.
        iTween.MoveTo(image.transform.GetChild(0).gameObject, iTween.Hash("position", Vector3.zero, "time", scalePos, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(image.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.zero, "time", scaleOut, "islocal", true, "easetype", iTween.EaseType.linear));
        _SoundController.SuckerSound();
        // For example, with scalePos 1.0 the target image is hidden after 0.25 s while the shrink
        // is still running.
        yield return new WaitForSeconds(scalePos / 4.0f);
        gameObject.GetComponent<Image>().enabled = false;
        image.transform.GetChild(0).GetComponent<Image>().enabled = true;

        count++;

        StartCoroutine(MoveBackTool(image.gameObject));
    }
    IEnumerator MoveBackTool(GameObject image)
    {
        yield return new WaitForSeconds(0.2f);
        // The shrunk content is destroyed rather than kept, so each target is consumed once.
        Destroy(image.transform.GetChild(0).gameObject);
        iTween.RotateTo(image.gameObject, iTween.Hash("z", 25.0f, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
        // Four targets finish the step; for example, hits one to three re-tag the tool, and the
        // fourth resets count and starts the exit.
        if (count < 4)
        {
            image.tag = "TraySuckerTag";
        }
        else
        {
            count = 0;
            image.tag = "Untagged";
            SuckerGO.GetComponent<TweenPosition>().PlayReverse();
            TransBg.GetComponent<Image>().enabled = false;
            Exit.stopAtLoading = true;
            _Fade.FadeIn();
            // Invoke looks up ChangeScene by name, so renaming that method would silently stop the
            // scene change; the delay gives the fade 1.5 s before loading.
            Invoke("ChangeScene", 1.5f);
        }
    }


    public void ChangeScene()
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        SceneManager.LoadScene("FinalScene");
        Debug.Log("Change Scene");
    }

}

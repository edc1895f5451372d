/*
 * Runs the gel step: when the tray gel tube enters one of four rash targets, it is attached to
 * that target, tapped onto it and sent back to the tray. A static count shared by all targets
 * decides what happens next. Below four, the tray gel is tagged again so another target can take
 * it. On the fourth, the gel images are disabled, the done flags are cleared and the scene
 * changes. The coroutines chain their waits to match the 0.2 s and 0.1 s tween times, so each move
 * finishes before the next step starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GelCollisionScript : MonoBehaviour
{

    public Vector3 position;
    public Vector3 point1;
    public Vector3 point2;
    /// <summary>
    /// Z angle the tube rotates to while it sits on this target.
    /// </summary>
    public float roataion;

    /// <summary>
    /// Reset in each target's Start and counts up to 4 across all targets.
    /// </summary>
    private static int gelCount;

    public GameObject trayGel;

    private Fade _Fade;
    private GelImageDisable _GelImageDisable;
    private SoundController _SoundController;
    private ParticlesManager _ParticlesManager;

    public static bool isGelDone1;
    public static bool isGelDone2;
    public static bool isGelDone3;
    public static bool isGelDone4;


    // Use this for initialization
    void Start()
    {
        _Fade = FindObjectOfType<Fade>();
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _GelImageDisable = FindObjectOfType<GelImageDisable>();

        _SoundController = FindObjectOfType<SoundController>();
        gelCount = 0;

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // The iTween count check stops a tube whose parent is still moving from triggering.
        if (gameObject.tag == "GelCollideTag" && collider.tag == "TrayGelTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            // The tag on the tube's original parent is cleared here; TubeAnimation sets trayGel's
            // tag back only while fewer than four targets are done.
            collider.transform.parent.tag = "Untagged";

            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            // Reparenting comes before the local-space tweens, so position and roataion are
            // measured from this target.
            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", position, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

            iTween.RotateTo(collider.gameObject, iTween.Hash("z", roataion, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

            gelCount++;

            _SoundController.GelSound();


            StartCoroutine(TubeAnimation(collider.gameObject));

            _ParticlesManager.FinishParticlesPlay(gameObject, 0);

            if (gameObject.name == "gelrash1")
            {
                isGelDone1 = true;
            }
            if (gameObject.name == "gelrash2")
            {
                isGelDone2 = true;
            }
            if (gameObject.name == "gelrash3")
            {
                isGelDone3 = true;
            }
            if (gameObject.name == "gelrash4")
            {
                isGelDone4 = true;
            }

        }
    }

    /// <summary>
    /// After the 0.2 s approach, moves the tube to point2, shows this target's first child image,
    /// then moves it to point1 before checking the count.
    /// </summary>
    IEnumerator TubeAnimation(GameObject image)
    {
        yield return new WaitForSeconds(0.2f);

        
        iTween.MoveTo(image.gameObject, iTween.Hash("position", point2, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.1f);

        gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;

        iTween.MoveTo(image.gameObject, iTween.Hash("position", point1, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.1f);

        // With three done, this fourth call takes the else branch; the tube is still sent back
        // afterwards.
        if (gelCount < 4)
        {
            trayGel.tag = "TrayGelTag";
        }
        else
        {
            gelCount = 0;

            _GelImageDisable.DisableGel();

            Exit.stopAtLoading = true;
            StartCoroutine(ChangeScene());

            isGelDone1 = false;
            isGelDone2 = false;
            isGelDone3 = false;
            isGelDone4 = false;

        }

        iTween.RotateTo(image.gameObject, iTween.Hash("z", 0, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        StartCoroutine(MoveBackTool(image.gameObject));
    }

    /// <summary>
    /// Waits for the 0.2 s rotation, puts the tube back under trayGel, moves it to local zero and
    /// moves the tray to a fixed local position.
    /// </summary>
    IEnumerator MoveBackTool(GameObject image)
    {
        yield return new WaitForSeconds(0.2f);

        image.transform.parent = trayGel.transform;

        iTween.MoveTo(image.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(image.gameObject, iTween.Hash("z", 0, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(trayGel.gameObject, iTween.Hash("position", new Vector3(185, 6, 0), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Shows the tray's own image and hides its first child image.
    /// </summary>
    public void ChangeImages()
    {
        trayGel.GetComponent<Image>().enabled = true;

        trayGel.transform.GetChild(0).GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Waits 1 s, starts the fade, allows 1.5 s for it, then sets the level number and loads the
    /// next scene, 2.5 s in all.
    /// </summary>
    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(1f);

        Debug.Log("Change Screen");
        _Fade.FadeIn();
        yield return new WaitForSeconds(1.5f);

        Constants.LEVEL_NO = 41;
        SceneManager.LoadScene("Character4_Screen_2");
    }
}

/*
 * Hides a tapped bug behind a splash that fades out. When every bug in the bugs array has its
 * image enabled, it ends the scene: the camera screen slides back, the screen fades and FinalScene
 * loads. PointerDown handles the taps, and Update polls for the end condition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BugPointerDownScript : MonoBehaviour
{

    private Image bugImage;
    private Image splashImage;
    private BoxCollider2D bugCollider;
    private Animator anim;
    public GameObject CameraScreeObj;
    public GameObject TransBg;
    bool isEnter = false;
    public GameObject[] bugs;

    private Fade _Fade;
    private SoundController _SoundController;

    // Use this for initialization
    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();

        _Fade = FindObjectOfType<Fade>();

        bugImage = GetComponent<Image>();
        splashImage = transform.GetChild(0).GetComponent<Image>();
        bugCollider = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
    }


    void Update()
    {
        // bugs needs at least three entries, each with an Image. isEnter makes the scene change
        // start only once for this instance.
        if (!isEnter && bugs[0].GetComponent<Image>().enabled && bugs[1].GetComponent<Image>().enabled && bugs[2].GetComponent<Image>().enabled)
        {
            isEnter = true;

            Debug.Log("Tyt Yarr!");

            StartCoroutine(MoveBackCameraScreen());
        }
    }

    public void PointerDown()
    {
        // The collider and animator are turned off so a tapped bug cannot be hit again. The splash
        // fades to zero over 2 s, ignoring time scale.
        bugImage.enabled = false;
        splashImage.enabled = true;
        bugCollider.enabled = false;
        anim.enabled = false;

        splashImage.CrossFadeAlpha(0, 2f, true);

        _SoundController.GelSound();

    }

    /// <summary>
    /// One second after the end condition, the camera screen reverses and the fade starts.
    /// ChangeScene runs 1.5 s later through Invoke, so that string must match the method name.
    /// </summary>
    IEnumerator MoveBackCameraScreen()
    {
        yield return new WaitForSeconds(1f);

        CameraScreeObj.GetComponent<TweenPosition>().PlayReverse();

        TransBg.GetComponent<Image>().enabled = false;

        Exit.stopAtLoading = true;
        _Fade.FadeIn();

        Invoke("ChangeScene", 1.5f);
    }

    public void ChangeScene()
    {
        // The analytics session is ended before the scene load.
        FlurryAnalyticsCheck.EndSessionFlurry();

        SceneManager.LoadScene("FinalScene");

        Debug.Log("ChangeScene");
    }


}

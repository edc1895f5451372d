/*
 * Handles dropping the tray x-ray onto this target. The piece snaps into place, particles and a
 * clip sound play, and half a second later the x-ray screen's TweenPosition and the backdrop image
 * are enabled. The ParticlesManager and SoundController come from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XrayOuterCollisionScript : MonoBehaviour
{
    public GameObject XrayScreenGO;
    public GameObject TransBg;
    private ParticlesManager _ParticlesManager;
    private SoundController _SoundController;

    // Use this for initialization
    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _SoundController = FindObjectOfType<SoundController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // The tween check on the dropped object ignores drops made mid-tween. Here the collider's
        // parent, not the collider, is untagged.
        if(gameObject.tag == "XrayCollideTag" && collider.tag == "TrayXrayTag" && iTween.Count(collider.gameObject) <= 0)
        {
            collider.transform.parent.tag = "Untagged";
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

            collider.GetComponent<BoxCollider2D>().enabled = false;

            // Reparenting makes the islocal move below place the piece at (4, -47) inside this
            // target.
            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(4, -47, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

            _ParticlesManager.FinishParticlesPlay(gameObject, 0);

            _SoundController.ClipSound();

            StartCoroutine(MoveInXrayScreen());
        }
    }

    IEnumerator MoveInXrayScreen()
    {
        // The 0.5 s wait lets the 0.25 s snap finish before the screen slides in.
        yield return new WaitForSeconds(0.5f);

        XrayScreenGO.GetComponent<TweenPosition>().enabled = true;
        TransBg.GetComponent<Image>().enabled = true;
    }
    
}

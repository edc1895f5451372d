/*
 * Handles presses on an image that switches to its first child's image while held. Each press
 * plays a sound and starts MoveBpArrow on the BpAnimationScript of BP_meter. The time since the
 * previous press decides what else happens. Presses 0.3 seconds or less apart show slowDownGO for
 * one second and block input for two. A slower press once clicks reaches seven starts the meter's
 * Reset and BPMachine_Back, and only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BpPointerDownScript : MonoBehaviour
{
    int clicks;
    Image moving_bp;
    Image comp_bp;
    public GameObject BP_meter;
    public GameObject GameManager;
    public GameObject[] bp_collider;
    private BpAnimationScript _BpAnimationScript;
    private bool done = false;
    public GameObject slowDownGO;
    private SoundController _SoundController;

    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();
        moving_bp = gameObject.GetComponent<Image>();
        comp_bp = gameObject.transform.GetChild(0).GetComponent<Image>();
        _BpAnimationScript = BP_meter.GetComponent<BpAnimationScript>();
    }

    void Update()
    {

    }

    float previousTime;
    float currentTime;

    public void PointerDown()
    {
        // The tag works as an input lock, because Reset sets it to Untagged for two seconds.
        if (gameObject.tag != "Untagged")
        {
            _SoundController.BpSound();
            print("Click:" + clicks);
            clicks++;

            comp_bp.enabled = true;
            moving_bp.enabled = false;
            _BpAnimationScript.StartCoroutine("MoveBpArrow");

            currentTime = Time.time;

            print(currentTime - previousTime);

            // Example: presses at 1.0 s and 1.2 s make clicks 2 with a 0.2 s gap, so this branch
            // runs and Reset sets clicks back to zero straight away.
            if (currentTime - previousTime <= 0.3f && clicks >= 2 && clicks <= 7)
            {
                StartCoroutine("SlowDownMethod");
                StartCoroutine(Reset());


            }

            // done stops this branch from running more than once for the life of this component.
            if (currentTime - previousTime > 0.3f && clicks >= 7 && done == false)
            {
                _BpAnimationScript.StartCoroutine("Reset");
                _BpAnimationScript.StartCoroutine("BPMachine_Back");
                done = true;
            }


            previousTime = currentTime;




        }



    }

    public void PointerUp()
    {
        comp_bp.enabled = false;
        moving_bp.enabled = true;
    }

    IEnumerator Reset()
    {
        clicks = 0;
        gameObject.tag = "Untagged";
        _BpAnimationScript.StartCoroutine("Reset");
        yield return new WaitForSeconds(2.0f);
        gameObject.tag = "TrayBpTag";
    }

    IEnumerator SlowDownMethod()
    {
        slowDownGO.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        slowDownGO.SetActive(false);
    }
}

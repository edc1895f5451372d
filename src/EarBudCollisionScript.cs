/*
 * Fades a dirt spot each time a tray bud enters its trigger and counts finished spots in a static
 * counter that all instances share. While the spot's alpha is above 0.1, each entry lowers it by
 * 0.07 and plays the tissue sound. Once it is faded, the spot switches itself off, sets its done
 * flag and plays particles. When the third spot finishes, the bud is sent back, its images are
 * hidden and the next tool is unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EarBudCollisionScript : MonoBehaviour
{

    private Image dirtImage;
    private Color dirtColor;
    public Vector3 returnPosition;

    private ToolLockCount _ToolLockCount;
    /// <summary>
    /// Shared by every instance and reset in each instance's Start; it reaches 3 only after three
    /// separate spots have finished.
    /// </summary>
    private static int budDirtCount;

    public GameObject dropperCap;

    public static bool isEarbudDone1;
    public static bool isEarbudDone2;
    public static bool isEarbudDone3;

    private SoundController _SoundController;
    private ParticlesManager _ParticlesManager;
    // Use this for initialization
    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();

        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();

        dirtImage = GetComponent<Image>();
        dirtColor = dirtImage.color;
        budDirtCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // The iTween count check ignores a bud whose parent is still tweening.
        if (gameObject.tag == "BudCollideTag" && collider.tag == "TrayBudTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {

            // Starting from alpha 1.0, thirteen entries bring it to 0.09, so the fourteenth entry
            // takes the finishing branch.
            if (dirtColor.a > 0.1)
            {

                if (!_SoundController.tissue.isPlaying)
                {
                    _SoundController.TissueSound();
                }

                dirtColor.a -= 0.07f;
                dirtImage.color = dirtColor;

                // Turns on the entering bud's first child image.
                collider.transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            else
            {

                // Turning off the collider stops further entries from counting this spot twice.
                GetComponent<BoxCollider2D>().enabled = false;
                gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

                if(gameObject.name == "earBudDirt1")
                {
                    isEarbudDone1 = true;

                    _ParticlesManager.FinishParticlesPlay(gameObject, 0);
                }
                if(gameObject.name == "earBudDirt2")
                {
                    isEarbudDone2 = true;
                    _ParticlesManager.FinishParticlesPlay(gameObject, 1);
                }
                if(gameObject.name == "earBudDirt3")
                {
                    isEarbudDone3 = true;
                    _ParticlesManager.FinishParticlesPlay(gameObject, 2);
                }

                budDirtCount++;
                Debug.Log(budDirtCount);

                if (budDirtCount == 3)
                {
                    // fade out first tissue

                    GetComponent<Image>().CrossFadeAlpha(0, 0.5f, true);

                  

                    // The bud's collider and tag are cleared before it moves back, so no spot
                    // reacts to it on the way.
                    collider.GetComponent<BoxCollider2D>().enabled = false;

                    collider.tag = "Untagged";

                    iTween.MoveTo(collider.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

                    StartCoroutine(ChangeImages(collider.gameObject));

                    budDirtCount = 0;


                    // The flags are cleared together with the counter, so they can be set again on
                    // the next round.
                    isEarbudDone1 = false;
                    isEarbudDone2 = false;
                    isEarbudDone3 = false;
                }

            }
        }
    }


    /// <summary>
    /// Waits 0.2 s, a little less than the 0.25 s return move, then hides the bud and its child
    /// image and unlocks the next tool.
    /// </summary>
    IEnumerator ChangeImages(GameObject image)
    {
        yield return new WaitForSeconds(0.2f);
        image.GetComponent<Image>().enabled = false;
        image.transform.GetChild(0).GetComponent<Image>().enabled = false;

        // New tool lock
        _ToolLockCount.NextToolEnable();
    }
}

/*
 * Runs the stethoscope step. When the tray stethoscope is dropped on this target, it snaps in and
 * grows, the ECG panel slides in, and the heart starts scaling. The ECG line then fills and resets
 * six times. After that the panel slides back, the stethoscope returns to bottomTray, and the next
 * tool unlocks. OnTriggerEnter2D starts EcgLineAnimation, which does all the timed work, and
 * NextTool is reached through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StethCollisionScript : MonoBehaviour
{

    private ToolLockCount _ToolLockCount;
    private TweenScale heartScale;
    private SoundController _SoundController;
    private ParticlesManager _ParticlesManager;
    public GameObject EcgGO;
    private Image ecgLine;
    /// <summary>
    /// Counts full sweeps of the ECG line; the animation loop ends when it reaches 6.
    /// </summary>
    private int breakLoop;
    public GameObject bottomTray;

    // Use this for initialization
    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();

        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();

        // EcgGO must have a filled Image as child 0 and a TweenScale as child 1.
        ecgLine = EcgGO.transform.GetChild(0).GetComponent<Image>();
        heartScale = EcgGO.transform.GetChild(1).GetComponent<TweenScale>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Unlike the brush, the tween check here is on the dropped object itself; disabling both
        // colliders prevents repeat triggers.
        if (gameObject.tag == "SethCollideTag" && collider.tag == "TraySethTag" && iTween.Count(collider.gameObject) <= 0)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

            collider.GetComponent<BoxCollider2D>().enabled = false;
            collider.tag = "Untagged";

            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash(

                "position", new Vector3(73, -70, 0), 
                "time", 0.1, 
                "islocal", true, 
                "easetype", iTween.EaseType.linear));

            iTween.ScaleTo(collider.gameObject, iTween.Hash(

                    "scale", new Vector3(1.6f, 1.6f, 1.6f),
                    "time", 0.1,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear));

            StartCoroutine(EcgLineAnimation(collider.gameObject));
        }
    }

    IEnumerator EcgLineAnimation(GameObject image)
    {
        // The 0.1 s wait matches the snap tweens; the panel tween then gets 0.21 s before the
        // heart and sound start.
        yield return new WaitForSeconds(0.1f);

        EcgGO.GetComponent<TweenPosition>().enabled = true;

        yield return new WaitForSeconds(0.21f);

        heartScale.enabled = true;

        _SoundController.StehtSound();
        // Each pass adds 0.05 after 0.025 s, so one sweep from 0 to full takes about 20 steps, or
        // roughly 0.5 s. Six sweeps take a little over 3 s.
        while (breakLoop < 6)
        {
            Debug.Log(ecgLine.fillAmount);
            if (ecgLine.fillAmount <= 1)
            {
                yield return new WaitForSeconds(0.025f);
                ecgLine.fillAmount += 0.05f;


                // A full line pauses briefly, resets to zero and counts as one sweep.
                if (ecgLine.fillAmount >= 1)
                {
                    yield return new WaitForSeconds(0.025f);

                    ecgLine.fillAmount = 0;

                    breakLoop++;
                    // On the sixth sweep, the panel reverses and the stethoscope is reparented to
                    // bottomTray as its first sibling, so it draws behind the tray's other UI
                    // children. It then moves with a 0.1 s delay and a 0.25 s tween.
                    if (breakLoop == 6)
                    {
                        yield return new WaitForSeconds(0.1f);

                        EcgGO.GetComponent<TweenPosition>().PlayReverse();

                        image.transform.parent = bottomTray.transform;

                        image.transform.SetAsFirstSibling();

                        iTween.MoveTo(image.gameObject, iTween.Hash(

                            "position", new Vector3(46, -14, 0),
                            "time", 0.25f,
                            "delay", 0.1f,
                            "islocal", true,
                            "easetype", iTween.EaseType.linear));

                        Invoke("NextTool", 0.3f);

                        _ParticlesManager.FinishParticlesPlay(gameObject, 0);
                    }
                }
                
            }

        }
    }

    /// <summary>
    /// Called through Invoke 0.3 s after the last sweep; the name must match that string.
    /// </summary>
    public void NextTool()
    {
        _ToolLockCount.NextToolEnable();
    }
}

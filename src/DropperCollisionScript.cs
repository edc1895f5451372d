/*
 * Runs the pour step when the beaker touches the dropper's cup. The trigger handler attaches and
 * tilts the beaker, swaps the jar to its tilted image and starts the liquid particles.
 * StopParticles then runs a fixed timeline: it stops the pour, returns the beaker to the table,
 * closes the dropper popup and rescales the tray. MoveDropperCupIn is started by name from
 * StickCollisionScript, so its name must not change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DropperCollisionScript : MonoBehaviour
{
    public GameObject particleMixtureGO;
    ParticleSystem mixtureParticles;

    public GameObject jarMixtureGO;
    Image jarMixtureImage;

    public GameObject jarMixtureTiltGO;
    Image jarMixtureTiltImage;

    public GameObject tableGO;
    public GameObject dropperPopupGO;
    public GameObject TransBg;
    public GameObject dropperTrayGO;

    private ToolLockCount _ToolLockCount;
    private SoundController _SoundController;

    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        // Each assigned GameObject must carry these components, and the scene must hold a
        // SoundController and a ToolLockCount, or later calls throw.
        mixtureParticles = particleMixtureGO.GetComponent<ParticleSystem>();
        jarMixtureImage = jarMixtureGO.GetComponent<Image>();
        jarMixtureTiltImage = jarMixtureTiltGO.GetComponent<Image>();
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // The iTween count on the beaker's current parent keeps the pour from starting while that
        // parent is still tweening; the collider must have a parent for this check.
        if (gameObject.tag == "DropperCupTag" && collider.tag == "BeakerTagGO" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            // Disabling this collider and untagging the beaker together stop the trigger from
            // firing twice for one pour.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collider.tag = "Untagged";
            // Reparenting first makes the following local position and rotation relative to the
            // cup.
            collider.transform.parent = gameObject.transform;
            iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(242f, 160f, 0f), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(collider.gameObject, iTween.Hash("z", 77f, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
            
            jarMixtureImage.enabled = false;
            jarMixtureTiltImage.enabled = true;

            mixtureParticles.Play ();
            StartCoroutine (StopParticles(collider.gameObject));

            _SoundController.LiquidSound();
        }

    }

    /// <summary>
    /// The whole timeline from pour to tray scaling is 2 + 1.3 + 0.11 + 0.4 = 3.81 seconds.
    /// </summary>
    IEnumerator StopParticles(GameObject image)
    {
        yield return new WaitForSeconds(2f);
        mixtureParticles.Stop();

        yield return new WaitForSeconds(1.3f);
        image.transform.parent = tableGO.transform;
        iTween.MoveTo(image.gameObject, iTween.Hash("position", new Vector3(139f, 40f, 0f), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(image.gameObject, iTween.Hash("z", 0f, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

        jarMixtureImage.enabled = true;
        jarMixtureTiltImage.enabled = false;

        // Waits just past the 0.1 s return tween before dragging is allowed again.
        yield return new WaitForSeconds(0.11f);
        DropperTouchTools.isMovingDropperAllow = true;

        dropperPopupGO.GetComponent<TweenPosition>().PlayReverse();
        TransBg.GetComponent<Image>().enabled = false;

        yield return new WaitForSeconds(0.4f);
        _ToolLockCount.StartCoroutine("ScaleTools", dropperTrayGO);

        dropperTrayGO.tag = "TrayDropperTag";

    }

    IEnumerator MoveDropperCupIn()
    {
        yield return new WaitForSeconds(0.4f);
        transform.gameObject.transform.GetComponent<TweenPosition>().enabled = true;
    }

}

/*
 * Washes dirt off an Image while the shower tool is held over it. Contact with a TrayShowerTag
 * collider whose parent is not tweening schedules FadeIn to repeat, and FadeIn lowers the dirt
 * alpha; leaving the contact cancels it and stops the shower sound. At zero alpha, the patch turns
 * off its collider and child Image and adds to a counter shared by all patches. The second
 * finished patch stops the sound, plays the finish particles, disables the tray shower and sends
 * it to returnPosition. ChangeImages then swaps the tray's images, enables the next tool and makes
 * dropperCap opaque.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowerCollisionScript : MonoBehaviour
{
    Image showerDirtImage;
    Color showerDirtColor;
    public GameObject trayShower;
    /// <summary>
    /// Static, so every patch shares it; two finished patches complete the wash.
    /// </summary>
    static int showerCount;
    public GameObject dropperCap;
    public Vector3 returnPosition;

    private ToolLockCount _ToolLockCount;
    private SoundController _SoundController;

    private ParticlesManager _ParticlesManager;

    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        showerDirtImage = gameObject.GetComponent<Image>();
        // Color is a struct, so this copy is changed and written back on each fade step.
        showerDirtColor = showerDirtImage.color;
        showerCount = 0;
    }

    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (gameObject.tag == "ShowerColliderTag" && collider.tag == "TrayShowerTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            // Runs on every physics step of contact, and each call adds another repeating invoke,
            // so FadeIn runs more often the longer the contact lasts; one CancelInvoke removes
            // them all.
            InvokeRepeating("FadeIn", 0.1f, 0.4f);

            if (!_SoundController.shower.isPlaying)
            {
                _SoundController.ShowerSound();
            }

        }

    }

    void OnTriggerExit2D(Collider2D collider)
    {
        CancelInvoke("FadeIn");

        _SoundController.shower.Stop();

    }
    public void FadeIn()
    {
        if (showerDirtColor.a > 0f)
        {
            // Falls 0.001 per call, so a patch starting at alpha 1 needs about 1000 calls.
            showerDirtColor.a -= 0.001f;
            showerDirtImage.color = showerDirtColor;
        }
        else
        {
            CancelInvoke("FadeIn");
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

            showerCount++;
            if (showerCount == 2)
            {
                _SoundController.shower.Stop();
                _ParticlesManager.FinishParticlesPlay(gameObject, 0);
                // The cleared tag and the disabled child collider keep the returned tray from
                // washing again.
                trayShower.tag = "Untagged";
                trayShower.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                iTween.MoveTo(trayShower.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));

                StartCoroutine(ChangeImages(trayShower.gameObject));
                showerCount = 0;

                trayShower.transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Stop();
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s so the tray has begun its 0.25 s move back before its images swap.
    /// </summary>
    IEnumerator ChangeImages(GameObject image)
    {
        yield return new WaitForSeconds(0.2f);
        image.GetComponent<Image>().enabled = true;
        image.transform.GetChild(0).GetComponent<Image>().enabled = false;

        _ToolLockCount.NextToolEnable();
        dropperCap.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }
}

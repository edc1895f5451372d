/*
 * Runs the hair-machine step on a target that the tray machine tool is dropped onto. A trigger hit
 * locks the tool, parents it to the target and starts a timed coroutine chain: EnableTween plays
 * the shaving motion, drops and spins the target, and returns the tool to the bottom tray.
 * MoveBackTool then either re-arms the tool or, after the second target, unlocks the next tool.
 * The static count and isHairDone flags are shared by every instance, and each instance's Start
 * resets count to zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HairMachineCollisionScript : MonoBehaviour
{
    public GameObject bottomTrayGO;
    private ToolLockCount _ToolLockCount;
    private SoundController _SoundController;
    public GameObject dropperCap;
    private static int count;
    public Vector3 returnPosition;
    public static bool isHairDone1;
    public static bool isHairDone2;
    private ParticlesManager _ParticlesManager;

    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        count = 0;
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // The tool's parent must not be mid-tween, so a tool still sliding back from a previous
        // target cannot trigger this one.
        if (gameObject.tag == "MachineCollideTag" && collider.tag == "TrayMachineTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

            collider.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            // Untagging the tool stops it matching TrayMachineTag on any target until MoveBackTool
            // restores the tag.
            collider.tag = "Untagged";
            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-8.0f, -125.0f, 0.0f), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
            StartCoroutine(EnableTween(collider.gameObject));


            // Only targets named exactly machineHair1 or machineHair2 set a done flag; any other
            // name still runs the sequence.
            if (gameObject.name == "machineHair1")
            {
                isHairDone1 = true;

            }
            else if (gameObject.name == "machineHair2")
            {
                isHairDone2 = true;
            }


        }
    }

    IEnumerator EnableTween(GameObject image)
    {
        // The 0.11 s wait lets the 0.1 s snap tween finish before TweenPosition moves the tool.
        yield return new WaitForSeconds(0.11f);
        image.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(2.4f);
        image.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        image.GetComponent<TweenPosition>().enabled = false;
        // Giving the target gravity lets it fall away once its hair is done.
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3.0f;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<TweenRotation>().enabled = true;
        // The tool goes back under bottomTrayGO, so the local-space returnPosition tween below is
        // measured from the tray.
        image.transform.parent = bottomTrayGO.transform;
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(image.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
        count++;
        StartCoroutine(MoveBackTool(image.gameObject));
    }

    IEnumerator MoveBackTool(GameObject image)
    {
        yield return new WaitForSeconds(0.35f);
        _ParticlesManager.FinishParticlesPlay(gameObject, 0);
        _SoundController.trimmer.Stop();
        // With two targets, the first finish leaves count at 1 and the tool is re-tagged for
        // reuse; the second makes count 2, which resets it, keeps the tool locked and resets both
        // done flags.
        if (count < 2)
        {
            image.tag = "TrayMachineTag";
        }
        else
        {
            count = 0;
            image.tag = "Untagged";

            if (Constants.CHAR_NO == 3)
            {
                dropperCap.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            _ToolLockCount.NextToolEnable();

            isHairDone1 = false;
            isHairDone2 = false;
        }
    }
}

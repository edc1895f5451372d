/*
 * Runs the tweezer step on a target that the tray tweezer is dropped onto. On a hit it locks the
 * tray, parents the tweezer to the target, swaps the tweezer's sprite to imageChangePath, and
 * starts EnableTool. After 0.6 s, EnableTool moves the target's child at index 1 into the tray
 * with the movingImagePath sprite and tweens the tray home. ChangeImages then re-arms the tray, or
 * after four targets unlocks the next tool. The static count is shared by every target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class TweezerCollisionScript : MonoBehaviour
{
    string justNumbers;
    public string imageChangePath;
    public string movingImagePath;
    public Vector3 position;
    public Vector3 returnPosition;
    public GameObject trayTweezer;
    private ToolLockCount _ToolLockCount;
    private SoundController _SoundController;
    private ParticlesManager _ParticlesManager;
    private static int count;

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
    
        // The tray holding the tweezer must not be mid-tween, so a tweezer still returning cannot
        // trigger another target.
        if (gameObject.tag == "TweezerCollideTag" && collider.tag == "TrayTweezerTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            collider.transform.parent.tag = "Untagged";
            // Both colliders are disabled so the same pair cannot trigger again while the sequence
            // runs.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", position, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));


            gameObject.GetComponent<Image>().enabled = false;
            // Resources.Load resolves imageChangePath relative to a Resources folder.
            collider.GetComponent<Image>().sprite = Resources.Load<Sprite>(imageChangePath);

            // Raising the target's parent draws the whole group, including the tweezer now under
            // it, above its siblings.
            gameObject.transform.parent.SetAsLastSibling();



            gameObject.GetComponent<TweenPosition>().enabled = true;

            // The coroutine is started by name, so its method name must stay EnableTool.
            StartCoroutine("EnableTool", gameObject.transform.GetChild(1).gameObject);
            _SoundController.TweezerSound();
            _ParticlesManager.FinishParticlesPlay(gameObject, 0);
            // Keeps only the digits of the tweezer's name; for example, "tweezer12" gives "12".
            justNumbers = new string(collider.name.Where(char.IsDigit).ToArray());

            gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            count++;
        }
    }

    IEnumerator EnableTool(GameObject image)
    {
        yield return new WaitForSeconds(0.6f);
        image.GetComponent<Image>().enabled = false;
        // Parenting to the tray and zeroing the local position makes the child ride along with the
        // tray's return tween.
        image.transform.parent = trayTweezer.transform;
        image.transform.localPosition = Vector3.zero;
        image.GetComponent<Image>().sprite = Resources.Load<Sprite>(movingImagePath);
        iTween.MoveTo(trayTweezer.gameObject, iTween.Hash("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
        StartCoroutine(ChangeImages(image.gameObject));
    }

    IEnumerator ChangeImages(GameObject image)
    {
        // The 0.21 s wait outlasts the 0.2 s return tween before the tray is re-armed.
        yield return new WaitForSeconds(0.21f);
        Debug.Log(count);
        // With four targets, hits one to three re-tag the tray and re-enable the child's collider;
        // the fourth resets count and leaves the tray untagged.
        if (count < 4)
        {
            trayTweezer.tag = "TrayTweezerTag";
            image.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            count = 0;
            trayTweezer.tag = "Untagged";
            _ToolLockCount.NextToolEnable();
        }
        // The tray image is shown in both branches, so the returned tray is always visible again.
        trayTweezer.GetComponent<Image>().enabled = true;
    }
}

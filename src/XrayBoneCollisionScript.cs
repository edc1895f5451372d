/*
 * Places x-ray pieces on this target. Each tray piece dropped here snaps to the slot given by the
 * digits in its name. After eight pieces, the x-ray screen slides away and the tray brings back
 * the moving x-ray before the next tool unlocks. Every accepted drop increments count and starts
 * MoveBackXrayScreen. The first of those coroutines that sees count at 8 or more, after its
 * one-second wait, resets count and starts MoveBacMovingXray.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XrayBoneCollisionScript : MonoBehaviour
{
    private ToolLockCount _ToolLockCount;

    /// <summary>
    /// Indexed by the piece's number minus one; a piece whose name holds 3 snaps to positions[2].
    /// </summary>
    public Vector3[] positions;

    private string justNumbers;
    private int stringToInt;
    private int count;
    public GameObject XrayScreenGO;
    public GameObject TransBg;

    public GameObject trayXray;
    public GameObject movingXray;
    private SoundController _SoundController;

    // Use this for initialization
    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (gameObject.tag == "XrayBoneCollideTag" && collider.tag == "TrayXrayTag" && iTween.Count(collider.gameObject) <= 0)
        {
            _SoundController.ClipSound();

            Debug.Log(gameObject.name);
            Debug.Log("collider : " + collider.name);

            // All digits in the name are joined: "Bone1a2" gives "12", then positions[11]. The
            // name must produce a number from 1 to positions.Length.
            justNumbers = new string(collider.name.Where(char.IsDigit).ToArray());

            Debug.Log("justNumbers :" + justNumbers);

            stringToInt = int.Parse(justNumbers);

            Debug.Log("stringToInt :" + stringToInt);

            // Clearing the tag and disabling the piece's collider keep the same piece from being
            // placed twice.
            collider.tag = "Untagged";

            collider.GetComponent<BoxCollider2D>().enabled = false;

            collider.transform.parent = gameObject.transform;

            iTween.MoveTo(collider.gameObject, iTween.Hash("position", positions[stringToInt - 1], "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

            count++;

            StartCoroutine(MoveBackXrayScreen());
        }
    }

    IEnumerator MoveBackXrayScreen()
    {
        yield return new WaitForSeconds(1f);

        if (count >= 8)
        {
            count = 0;
            // Disabling this collider stops further drops from adding to count once the step is
            // done.
            GetComponent<BoxCollider2D>().enabled = false;
            XrayScreenGO.GetComponent<TweenPosition>().PlayReverse();
            _SoundController.PopInSound();
            TransBg.GetComponent<Image>().enabled = false;
            StartCoroutine(MoveBacMovingXray());
        }
    }

    IEnumerator MoveBacMovingXray()
    {
        yield return new WaitForSeconds(0.5f);

        // movingXray is reparented before the tray moves, so it travels with the tray.
        movingXray.transform.parent = trayXray.transform;

        iTween.MoveTo(trayXray.gameObject, iTween.Hash("position", new Vector3(130, 0, 0), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        // The 0.2 s wait matches the tray tween, so the images swap only once the tray is in
        // place.
        yield return new WaitForSeconds(0.2f);

        trayXray.GetComponent<Image>().enabled = true;

        movingXray.SetActive(false);

        // After collision we enable next tool
        _ToolLockCount.NextToolEnable();
    }
}

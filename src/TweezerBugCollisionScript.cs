/*
 * Lets a tray tweezer grab bugs. On contact, the tool's collider child moves onto the bug and
 * takes the grabbed sprite. A chain of timed coroutines then lifts the bug, returns the child to
 * the tray and tweens the tray back. A static count, shared by all bugs, re-arms the tweezer until
 * two bugs are done, then retires it and enables the next tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TweezerBugCollisionScript : MonoBehaviour {

	public string imageChangePath;
	public string movingImagePath;
	public Vector3 position;
	public Vector3 returnPosition;
	public Vector3 tweezerPosAfterGrab;
	public GameObject trayTweezer;
	/// <summary>
	/// Shared by all bug instances and reset in Start. AddTweenPos adds one for each grabbed bug.
	/// </summary>
	static int count = 0;
    ToolLockCount _ToolLockCount;
    TweenPosition tween;
    SoundController _SoundController;
    ParticlesManager _ParticlesManager;

    void Start () {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        _SoundController = FindObjectOfType<SoundController>();
        count = 0;
    }

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// Only fires when the tool is not in an iTween move, so a tweezer on its way back cannot
		// grab.
		if (gameObject.tag == "TweezerCollideTag" && collider.tag == "TrayTweezerTag" && iTween.Count(collider.transform.parent.gameObject) <= 0) 
		{ 
			// Untags the tool and turns off both colliders so a second grab cannot start while
			// this one runs.
			collider.transform.parent.tag = "Untagged";
			collider.GetComponent <BoxCollider2D>().enabled = false;
			gameObject.GetComponent <BoxCollider2D>().enabled = false;
			collider.transform.parent = this.gameObject.transform;
			gameObject.GetComponent <Image>().enabled = false;
			gameObject.GetComponent <Animator>().enabled = false;
			collider.GetComponent<Image>().sprite = Resources.Load<Sprite> (imageChangePath);
			gameObject.transform.SetAsLastSibling ();
            _SoundController.TweezerSound();
            StartCoroutine (AddTweenPos ());
		}
	}

	/// <summary>
	/// Timeline after contact: 0.5 seconds, then particles and the lift tween; 0.3 seconds later,
	/// EnableTool starts; 0.6 seconds after that, the tray returns; and 0.21 seconds later, the
	/// state is settled.
	/// </summary>
	IEnumerator AddTweenPos()
	{
		yield return new WaitForSeconds (0.5f);
        _ParticlesManager.FinishParticlesPlay(gameObject, 0);
        gameObject.AddComponent<TweenPosition>();
		tween = gameObject.GetComponent <TweenPosition> ();
		tween.from = gameObject.transform.localPosition;
		tween.to = tweezerPosAfterGrab;
		tween.duration = 0.3f;
		tween.enabled = true;
		yield return new WaitForSeconds (0.3f);
		// Hands the first child, the reparented tool piece, back to the tray.
		StartCoroutine ("EnableTool", gameObject.transform.GetChild(0).gameObject);
		count++;
	}

	IEnumerator EnableTool(GameObject image)
	{
		yield return new WaitForSeconds (0.6f);
		image.GetComponent<Image>().enabled = false;
		image.transform.parent = trayTweezer.transform;
		image.transform.localPosition = Vector3.zero;
		// Restores the tray sprite from movingImagePath in place of the grabbed sprite.
		image.GetComponent<Image>().sprite = Resources.Load<Sprite> (movingImagePath);
		iTween.MoveTo (trayTweezer.gameObject, iTween.Hash ("position", returnPosition, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		StartCoroutine ( ChangeImages ( image.gameObject ) );
	}

	IEnumerator ChangeImages(GameObject image)
	{
		yield return new WaitForSeconds (0.21f);
		print (count);
		// With count 1, the tweezer is tagged and its collider re-enabled for the next bug. At 2,
		// count resets and the tool is retired.
		if (count < 2) {
			trayTweezer.tag = "TrayTweezerTag";
			image.GetComponent <BoxCollider2D>().enabled = true;
		} else if (count >= 2) {
			count = 0;
			trayTweezer.tag = "Untagged";
			_ToolLockCount.NextToolEnable ();
		}
		trayTweezer.GetComponent<Image> ().enabled = true;
	}
}

/*
 * Bursts a bubble when the pin tool touches it, then returns the pin to its tray and unlocks the
 * next tool. OnTriggerEnter2D attaches the pin to the bubble and starts a chain of coroutines:
 * BubbleSmashed, then MoveBack, then ImageChange. From the contact, the bubble hides at 0.4s and
 * the pin is reparented to trayPin at 0.9s. The images swap and NextToolEnable runs at 1.0s, and
 * the smash image is hidden at 2.5s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BubbleCollisionScript : MonoBehaviour {

	#region VARIABLES
	ToolLockCount _ToolLockCount;
	public GameObject bubbleSmashGO;
	Image bubbleSmash;
	public GameObject trayPin;
	public GameObject bubbleDirt1GO, bubbleDirt2GO;
	TweenScale bubbleDirt1Tween, bubbleDirt2Tween;
	SoundController _SoundController;
	ParticlesManager _ParticlesManager;
	#endregion

	// Use this for initialization
	void Start () {
		_ParticlesManager = FindObjectOfType<ParticlesManager> ();
		_SoundController = FindObjectOfType<SoundController> ();
		_ToolLockCount = FindObjectOfType<ToolLockCount> ();
		bubbleSmash = bubbleSmashGO.GetComponent<Image> ();
		bubbleDirt1Tween = bubbleDirt1GO.GetComponent<TweenScale> ();
		bubbleDirt2Tween = bubbleDirt2GO.GetComponent<TweenScale> ();
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D collider){
		// Contacts are ignored while the pin's parent still has an iTween running, so a tool that
		// is still moving cannot burst the bubble.
		if (gameObject.tag == "PinCollideTag" && collider.tag == "TrayPinTag" && iTween.Count (collider.transform.parent.gameObject)<=0) {
			_SoundController.BubbleBurstSound ();
			_ParticlesManager.FinishParticlesPlay (gameObject, 0);
			collider.transform.parent.tag = "Untagged";
			// Disabling the pin's collider stops this trigger from firing again for the same pin.
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			collider.transform.parent = transform;
			collider.GetComponent<Animator> ().enabled = true;
			StartCoroutine (BubbleSmashed (collider.gameObject));
		}	
	}

	IEnumerator BubbleSmashed(GameObject image){
		yield return new WaitForSeconds (0.4f);
		transform.gameObject.GetComponent<Image> ().enabled = false;
		bubbleDirt1Tween.enabled = true;
		bubbleDirt2Tween.enabled = true;
		bubbleSmash.enabled = true;
		// Fades the smash image to transparent over 2 seconds, ignoring time scale; the 2.1s wait
		// below hides it just after the fade ends.
		bubbleSmash.CrossFadeAlpha(0,2,true);
		StartCoroutine (MoveBack(image));
		yield return new WaitForSeconds (2.1f);
		bubbleSmash.enabled = false;
	}
		
	IEnumerator MoveBack(GameObject image){
		yield return new WaitForSeconds (0.5f);
		image.transform.parent = trayPin.transform;
		// After reparenting, image.transform.parent is trayPin, so it is trayPin that moves to
		// local (-259, 9, 0) in 0.1s.
		iTween.MoveTo (image.transform.parent.gameObject, iTween.Hash ("position", new Vector3 (-259, 9, 0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
		StartCoroutine (ImageChange (image.gameObject));
	}

	IEnumerator ImageChange(GameObject image){
		// Waits the same 0.1s as the move above before swapping the pin's image for trayPin's
		// image.
		yield return new WaitForSeconds (0.1f);
		image.GetComponent<Image> ().enabled = false;
		image.transform.parent.GetComponent<Image> ().enabled = true;
		_ToolLockCount.NextToolEnable ();
	}
}

/*
 * When a collider enters this trigger, it is retagged SuckerStopTag so SuckerTouchTool.EndDrag no
 * longer sends it back. Both colliders are switched off so the hit happens only once. The entering
 * object then moves to a fixed local position in 0.08 s, this object's scale tween starts, the two
 * nose dirt images are hidden and the tray runs MoveBackSuckerPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuckerDirtCollisionScript : MonoBehaviour {
	SuckerTouchToolTray _SuckerTouchToolTray;

	public GameObject suckerDirt1NoseGO;
	public GameObject suckerDirt2NoseGO;

	private Image suckerDirt1Nose;
	private Image suckerDirt2Nose;

	SoundController _SoundController;
	// Use this for initialization
	void Start () {
		_SoundController = FindObjectOfType<SoundController>();

		_SuckerTouchToolTray = FindObjectOfType<SuckerTouchToolTray>();

		suckerDirt1Nose = suckerDirt1NoseGO.GetComponent<Image>();
		suckerDirt2Nose = suckerDirt2NoseGO.GetComponent<Image>();
	}

	// Update is called once per frame
	void Update () {		
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		collider.tag = "SuckerStopTag";

		collider.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		
		iTween.MoveTo(collider.gameObject,iTween.Hash ("position", new Vector3(-129,327,0), "time", 0.08f,"islocal", true,"easetype", iTween.EaseType.linear));
		
		gameObject.GetComponent<TweenScale>().enabled = true;

		suckerDirt1Nose.enabled=false;
		suckerDirt2Nose.enabled=false;

		_SuckerTouchToolTray.StartCoroutine("MoveBackSuckerPopup");

		_SoundController.SuckerSound();
	}
}

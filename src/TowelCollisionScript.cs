/*
 * Wipes sweat off with the towel tool. Each contact fades the sweat image's alpha by 0.05, and a
 * tissue sound plays if one is not already playing. When alpha is no longer above zero, the next
 * contact hides all child images, plays particles, and stops the sound. It also disables both
 * colliders and tweens the towel's parent back to returnPosition. ChangeImages then swaps the tool
 * images and unlocks the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TowelCollisionScript : MonoBehaviour {


	#region VARIABLES
	Image sweatImage;
	Color sweatColor;
	/// <summary>
	/// A local position, since the return tween uses islocal.
	/// </summary>
	public Vector3 returnPosition;
	ToolLockCount _ToolLockCount;
	SoundController _SoundController;
	ParticlesManager _ParticlesManager;

	#endregion

	// Use this for initialization
	void Start () {
		_ParticlesManager = FindObjectOfType<ParticlesManager> ();
		_SoundController = FindObjectOfType<SoundController> ();
		_ToolLockCount = FindObjectOfType<ToolLockCount> ();
		sweatImage = GetComponent<Image> ();
		sweatColor = sweatImage.color;
	}

	// Update is called once per frame
	void Update () {

	}

	public void OnTriggerEnter2D(Collider2D collider){
		if (gameObject.tag == "TowelCollideTag" && collider.tag == "TowelTag" && iTween.Count (collider.transform.parent.gameObject)<=0) {
			if (!_SoundController.tissue.isPlaying) {
				_SoundController.TissueSound ();
			} 
			// Starting from 1, about twenty contacts bring alpha to zero or below; the finishing
			// branch runs on the contact after that.
			if (sweatColor.a > 0) {
				sweatColor.a -= 0.05f;
				sweatImage.color = sweatColor;
			} else {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).GetComponent<Image> ().enabled = false;
				}
					_ParticlesManager.FinishParticlesPlay (gameObject, 0);
					_SoundController.tissue.Stop ();
					// Disabling both colliders keeps the finishing branch from running twice.
					gameObject.GetComponent<BoxCollider2D> ().enabled = false;
					collider.GetComponent<BoxCollider2D> ().enabled = false;
					collider.transform.parent.tag = "Untagged";
					iTween.MoveTo (collider.transform.parent.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
					StartCoroutine (ChangeImages(collider.gameObject));
			}
		}	
	}

	IEnumerator ChangeImages(GameObject image){
		// Runs 0.2s into the 0.25s return tween, so the images swap just before the towel arrives.
		yield return new WaitForSeconds (0.2f);
		image.GetComponent<Image> ().enabled = false;
		image.transform.parent.GetComponent<Image> ().enabled = true;
		_ToolLockCount.NextToolEnable ();
	}
}

/*
 * When a tissue tool enters this dirt image, it plays the tissue sound if it is silent and lowers
 * the image's alpha by 0.08. Once the alpha runs out, it hides the child images, plays finish
 * particles, turns off both colliders and tweens the tissue back to returnPosition. After 0.2 s it
 * hides the tissue image and unlocks the next tool through ToolLockCount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class DirtCollisionScript : MonoBehaviour {

		private Image dirtImage;
		private Color dirtColor;
		public Vector3 returnPosition;

		//From Other Classes
		private ToolLockCount _ToolLockCount;
		private SoundController _SoundController;
		private HintManager _HintManager;
		private ParticlesManager _ParticlesManager;

		// Use this for initialization
		void Start () {
				_ParticlesManager = FindObjectOfType<ParticlesManager> ();
				_HintManager = FindObjectOfType<HintManager> ();
				_SoundController = FindObjectOfType<SoundController> ();
				_ToolLockCount = FindObjectOfType<ToolLockCount> ();
				dirtImage = this.gameObject.GetComponent<Image> ();
				dirtColor = dirtImage.color;
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void OnTriggerEnter2D(Collider2D collider){

				// The fade happens only when contact begins, so each wipe counts once. Starting
				// from alpha 1, the 13th entry takes the alpha just below zero and the 14th runs
				// the finish branch.
				if (this.gameObject.tag == "TissueCollideTag" && collider.tag == "TissueTag" && iTween.Count(collider.transform.parent.gameObject) <= 0) {
						if(!_SoundController.tissue.isPlaying){
								_SoundController.TissueSound();
						}

						if (dirtColor.a > 0) {
								dirtColor.a -= 0.08f;
								dirtImage.color = dirtColor;
						} 
						else {
								
								for(int i = 0; i < this.gameObject.transform.childCount; i++){
										this.gameObject.transform.GetChild(i).GetComponent<Image>().enabled = false;
								}

								_ParticlesManager.FinishParticlesPlay(this.gameObject,0);
								_SoundController.tissue.Stop();
								// Turning off both colliders stops any further enter events, so
								// the finish branch runs only once.
								this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
								collider.GetComponent<BoxCollider2D>().enabled = false;
								collider.transform.parent.tag = "Untagged";
								// This tweens the collider's own object, not its parent, even
								// though the parent is the one that gets untagged.
								iTween.MoveTo (collider.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
								StartCoroutine (ChangeImages (collider.gameObject));
						}
				}
		}

		private IEnumerator ChangeImages(GameObject image){
				yield return new WaitForSeconds (0.2f);
				image.GetComponent<Image> ().enabled = false;
				// The next tool is unlocked only after the tissue image has been hidden.
				_ToolLockCount.NextToolEnable ();
		}
}

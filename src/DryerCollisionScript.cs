/*
 * While a dryer tool stays on this image, each physics step plays the dryer sound if it is silent
 * and lowers the image's alpha. Once the alpha runs out, child images are hidden, finish particles
 * play, both colliders are turned off and the tool is tweened back to returnPosition. After that,
 * ChangeImages swaps the tool's images and ChangeScreen fades the screen, sets the level number to
 * 11 and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class DryerCollisionScript : MonoBehaviour {

		private Image colliderImage;
		private Color colliderColor;
		public Vector3 returnPosition;
		private Fade _Fade;
		private SoundController _SoundController;
		private ParticlesManager _ParticlesManager;

		void Start () {
				_ParticlesManager = FindObjectOfType<ParticlesManager> ();
				_SoundController = FindObjectOfType<SoundController> ();
				_Fade = FindObjectOfType<Fade> ();
				colliderImage = this.gameObject.GetComponent<Image> ();
				colliderColor = colliderImage.color;
		}
	
		void Update () {

		}
	
		public void OnTriggerStay2D(Collider2D collider){
				// Contact only counts while no iTween is running on the tool's parent, so the tool
				// does not dry anything while it is still being moved by a tween.
				if (gameObject.tag == "DryerCollideTag" && collider.tag == "DryerTag" &&  iTween.Count(collider.transform.parent.gameObject) <= 0) {

						if(!_SoundController.dryer.isPlaying){
								_SoundController.DryerSound();
						}

						// Starting from alpha 1, about 200 steps of 0.005 are needed, so the tool
						// has to stay in contact for about 200 physics steps.
						if (colliderColor.a > 0) {
								colliderColor.a -= 0.005f;
								colliderImage.color = colliderColor;
						} 
						else {
								for(int i = 0; i < this.gameObject.transform.childCount; i++){
										transform.GetChild(i).GetComponent<Image>().enabled = false;
								}

								_ParticlesManager.FinishParticlesPlay(this.gameObject,0);
								_SoundController.dryer.Stop();
								// Turning off both colliders ends the trigger contact, so this
								// finish branch runs only once.
								this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
								collider.GetComponent<BoxCollider2D>().enabled = false;
								collider.transform.parent.tag = "Untagged";
								iTween.MoveTo (collider.transform.parent.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
								StartCoroutine (ChangeImages (collider.gameObject));
						}
				}
		}

		private IEnumerator ChangeImages(GameObject image){
				yield return new WaitForSeconds (0.2f);
				image.GetComponent<Image> ().enabled = false;
				image.transform.parent.GetComponent<Image> ().enabled = true;
				image.transform.GetChild (0).GetComponent<EllipsoidParticleEmitter> ().emit = false;
				Exit.stopAtLoading = true;
				StartCoroutine (ChangeScreen());
		}

		private IEnumerator ChangeScreen(){
				_Fade.FadeIn ();
				// The 1.5 s wait is longer than the 1 s FadeIn, so the screen is fully dark before
				// the scene loads.
				yield return new WaitForSeconds (1.5f);
				Debug.Log ("ChangeScene");
				Constants.LEVEL_NO = 11;
				FlurryAnalyticsCheck.EndSessionFlurry ();
				SceneManager.LoadScene ("Character1_Screen_2");
		}
}

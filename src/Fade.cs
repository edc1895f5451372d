/*
 * Uses CrossFadeAlpha on a full-screen image for scene transitions. On start the image is set to
 * opaque and fades to clear over 2 s, after a 1 s delay if delayFadeInStart is set, and is then
 * disabled. FadeIn turns the screen dark, FadeOut clears it, and FadeInFadeOut does both in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

		private Image imgOfFade;
		public bool delayFadeInStart;

		// Use this for initialization
		void Start () {
				imgOfFade = GetComponent<Image>();
				if (delayFadeInStart) {
						Invoke ("ScreenLoad", 1f);
				} 
				else {
						ScreenLoad ();
				}
		}
	
		void Update () {
				
		}

		/********** On Load ***********/
		public void ScreenLoad(){
				// A zero-duration crossfade sets the alpha at once, so the 2 s fade always starts
				// from fully opaque.
				imgOfFade.CrossFadeAlpha (1f, 0f, true);
				imgOfFade.CrossFadeAlpha (0f, 2f, true);
				StartCoroutine (DisableFadeImage ());
		}

		/********** Disable Fade Image ***********/
		private IEnumerator DisableFadeImage(){
				yield return new WaitForSeconds (2f);
				imgOfFade.enabled = false;
		}

		/********** Fade In ***********/
		public void FadeIn(){
				imgOfFade.enabled = true;
				imgOfFade.CrossFadeAlpha (0f, 0f, true);
				imgOfFade.CrossFadeAlpha (1f, 1f, true);
		}

		/********** Fade Out ***********/
		public void FadeOut(){
				imgOfFade.CrossFadeAlpha (1f, 0f, true);
				imgOfFade.CrossFadeAlpha (0f, 1f, true);
				StartCoroutine (FadeOutE ());
		}
		private IEnumerator FadeOutE(){
				yield return new WaitForSeconds(1f);
				imgOfFade.enabled = false;
		}

		//Fade In Fade Out
		public void FadeInFadeOut(){
				imgOfFade.enabled = true;
				StartCoroutine (FadeInThenFadeOutAnimE ());
		}
		private IEnumerator FadeInThenFadeOutAnimE(){
				imgOfFade.CrossFadeAlpha (0f, 0f, true);
				imgOfFade.CrossFadeAlpha (1f, 0.7f, true);
				// Waiting 0.8 s lets the 0.7 s fade-in finish before the fade-out starts, so the
				// whole cycle takes about 1.5 s.
				yield return new WaitForSeconds (0.8f);
				imgOfFade.CrossFadeAlpha (0f, 0.7f, true);
				yield return new WaitForSeconds (0.7f);
				imgOfFade.enabled = false;
		}
}

/*
 * Repeats a drop animation every `delay` seconds. Each cycle waits 0.1 s, puts the image at
 * initialPos and scales it up to one over 0.4 s, then moves it to finalPos over `time` seconds and
 * hides it. If delay is shorter than about 0.6 s plus time, the cycles overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour {

		public Vector3 initialPos,finalPos;
		public float delay,time;

		private void Start () {
				InvokeRepeating ("DropAnimStart", 0.1f, delay);
		}

		private void Update () {
				
		}

		public void DropAnimStart(){
				StartCoroutine (DropsAnimation());
		}

		private IEnumerator DropsAnimation(){
				yield return new WaitForSeconds (0.1f);
				this.transform.localPosition = initialPos;
				this.GetComponent<Image> ().enabled = true;
				iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.4F, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", finalPos, "time", time, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (time);
				this.GetComponent<Image> ().enabled = false;
				// Scale is set back to zero so the next cycle's scale-up starts from nothing.
				this.transform.localScale = Vector3.zero;
		}
}

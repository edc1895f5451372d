/*
 * Shows a hint by moving this image under a given parent. HintAnimation stores the parent and the
 * start and end local positions, then 2 s later HintAnimation1 shows the image at the start and
 * rotates it from 0 to 25 degrees over 0.4 s. HintAnimation2 then removes that rotation tween and
 * tweens the position to the end over 0.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HintManager : MonoBehaviour {

		private TweenPosition tweenPos;
		private TweenRotation tweenRot;

		private GameObject Parent;
		private Vector3 InitialPosition,FinalPosition;
		private ToolLockCount _ToolLockCount;

		void Start () {
				_ToolLockCount = FindObjectOfType<ToolLockCount> ();
		}
	
		void Update () {

		}
		
	 	public void HintAnimation(GameObject setParent,Vector3 initialPos, Vector3 finalPos){
				Parent = setParent;
				InitialPosition = initialPos;
				FinalPosition = finalPos;
				// The stored fields are overwritten on each call, so a second call within 2 s
				// makes every pending HintAnimation1 use the newest values.
				Invoke ("HintAnimation1", 2f);
		}

		public void HintAnimation1(){
				this.gameObject.transform.parent = Parent.transform;
				this.gameObject.transform.localPosition = InitialPosition;
				this.gameObject.GetComponent<Image> ().enabled = true;
				// The rotation is reset so that each hint starts upright, whatever angle the last
				// tween left it at.
				this.gameObject.transform.localRotation = Quaternion.Euler (0,0,0);

				tweenRot = this.gameObject.AddComponent< TweenRotation >();
				tweenRot.from = new Vector3(0f, 0f, 0f);
				tweenRot.to = new Vector3(0f, 0f, 25f);
				tweenRot.duration = 0.4f;
				tweenRot.enabled = true;

				StartCoroutine (HintAnimation2());
		}

		private IEnumerator HintAnimation2(){
				yield return new WaitForSeconds (0.4f);
				Destroy (tweenRot);

				tweenPos = gameObject.AddComponent< TweenPosition >();
				tweenPos.from = InitialPosition;
				tweenPos.to = FinalPosition;
				tweenPos.duration = 0.8f;
				tweenPos.enabled = true;

				yield return new WaitForSeconds (0.9f);
		}
}

/*
 * Drop targets for the two smell items. When an item with the matching tag enters a target's
 * trigger and is not tweening, it is locked onto the target and triggers a smile or sad expression
 * with a matching voice. After a delay the item is sent back to the tray. The static smellCount,
 * shared by both targets, decides what happens next: after two matches the tray slides away, the
 * final popup and its particles appear and a level is unlocked; otherwise ToolLockCount enables
 * the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SmellObjCollisionScript : MonoBehaviour {

		private ExpressionsScreen1 _ExpressionsScreen1;
		private string justNumbers;
		/// <summary>
		/// This is static so both targets share one count; Start sets it to 0 whenever either
		/// instance starts.
		/// </summary>
		private static int smellCount;

		public GameObject tray;
		public GameObject FinalPopup, TransBg;
		private ToolLockCount _ToolLockCount;
		private SoundController _SoundController;
		private FinalScript _FinalScript;
		private Fade _Fade;

		// Use this for initialization
		void Start () {
				_FinalScript = FindObjectOfType<FinalScript> ();
				_SoundController = FindObjectOfType<SoundController> ();
				_ExpressionsScreen1 = FindObjectOfType<ExpressionsScreen1> ();
				_ToolLockCount = FindObjectOfType<ToolLockCount> ();
				_Fade = FindObjectOfType<Fade> ();
				smellCount = 0;
		}
	
		void Update () {
		
		}

		void OnTriggerEnter2D(Collider2D collider){
				
				// The iTween.Count check skips an item that is still tweening back to the tray
				// after EndDrag, so only an item at rest can match.
				if (this.gameObject.tag == "SmellCollideTag1" && collider.tag == "SmeelITem1Tag" && iTween.Count(collider.gameObject) <= 0) {
						// Untagging blocks further drags in SmellTouchTools and any new match
						// here, and disabling both colliders keeps the pair from firing again.
						collider.tag = "Untagged";
						collider.GetComponent<BoxCollider2D> ().enabled = false;
						this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						collider.transform.parent = this.gameObject.transform;
						// Moves the item to a fixed offset inside this target, which is now its
						// parent.
						iTween.MoveTo (collider.gameObject, iTween.Hash ("position", new Vector3 (-5,-16,0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
						// The coroutine runs on ExpressionsScreen1 and receives 1.5 as its
						// argument.
						_ExpressionsScreen1.StartCoroutine ("SmileExpressionStart", 1.5f);

						smellCount++;
						StartCoroutine(MoveBackTool(collider.gameObject));
						PlaySmileSound ();
				} 
				
				else if(this.gameObject.tag == "SmellCollideTag2" && collider.tag == "SmeelITem2Tag" && iTween.Count(collider.transform.parent.gameObject) <= 0) {
						collider.tag = "Untagged";
						collider.GetComponent<BoxCollider2D> ().enabled = false;
						this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						collider.transform.parent = this.gameObject.transform;
						iTween.MoveTo (collider.gameObject, iTween.Hash ("position", new Vector3 (-5,-16,0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
						_ExpressionsScreen1.StartCoroutine ("SadExpressionStart", 1.5f);
						
						smellCount++;
						StartCoroutine(MoveBackTool(collider.gameObject));
						PlayPainSound ();
				}
		}

		/// <summary>
		/// Waits 2 seconds, then reparents the item to the tray and tweens Item1 or Item2 to the
		/// same points SmellTouchTools returns them to. Any other name is reparented but not moved.
		/// </summary>
		private IEnumerator MoveBackTool(GameObject image){
				yield return new WaitForSeconds (2f);
				image.transform.parent = tray.transform;
				Debug.Log ("Ima" + image.name);

				if (image.name == "Item1") {
						iTween.MoveTo (image.gameObject, iTween.Hash ("position", new Vector3 (-121,23,0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				}
				else if(image.name == "Item2"){
						iTween.MoveTo (image.gameObject, iTween.Hash ("position", new Vector3 (137,23,0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				}

				yield return new WaitForSeconds (0.5f);

				// Example: the first match makes smellCount 1, so the next tool is enabled. The
				// second makes it 2, which ends the round and resets the count to 0.
				if(smellCount == 2){
						_FinalScript.ShowUnity ();
						tray.GetComponent<TweenPosition>().PlayReverse();
						// The popup is enabled 0.3 seconds later through Invoke, after the tray's
						// reverse tween has started.
						Invoke("EnablePopupAnimator",0.3f);
						smellCount = 0;
						Debug.Log ("Change Scene");
				}
				else {
						_ToolLockCount.NextToolEnable ();
				}
		}

		public void PlaySmileSound(){
				// Character number 3 uses the boy's voice, and every other value uses the girl's.
				if (Constants.CHAR_NO == 3) {
						_SoundController.BoySmileSound ();
				} 
				else {
				_SoundController.GirlSmileSound ();
				}
		}

		public void PlayPainSound(){
				if (Constants.CHAR_NO == 3) {
						_SoundController.BoyOuchSound ();
				} 
				else {
						_SoundController.GirlOuchSound ();
				}
		}

		public void EnablePopupAnimator(){
				TransBg.GetComponent<Image> ().enabled = true;
				FinalPopup.GetComponent<Animator> ().enabled = true;
				StartCoroutine ("EnableParticles");

				// Each character writes a different unlock key: 2 sets level 2, 3 sets level 3 and
				// 1 sets level 4. Any other value sets none.
				if (Constants.CHAR_NO == 2) {
						MyUtils.SetBool (Constants.LEVEL_2_UNLOCK, true);
				} else if (Constants.CHAR_NO == 3) {
						MyUtils.SetBool (Constants.LEVEL_3_UNLOCK, true);
				} else if (Constants.CHAR_NO == 1) {
						MyUtils.SetBool (Constants.LEVEL_4_UNLOCK, true);
				}
		}

		/// <summary>
		/// Shows the popup children at indices 1 and 2 at 1 second and 1.1 seconds after the call,
		/// so FinalPopup needs at least three children.
		/// </summary>
		private IEnumerator EnableParticles(){
				yield return new WaitForSeconds (1f);
				FinalPopup.transform.GetChild (1).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.1f);
				FinalPopup.transform.GetChild (2).gameObject.SetActive (true);
		}
}

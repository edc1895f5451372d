/*
 * Snaps tray clips onto two nose clip targets when a dragged clip enters this object's trigger,
 * then hands off to the next tool. Each target accepts only its own clips: a ClipCollideTag1
 * target takes TrayClip1Tag colliders, and a ClipCollideTag2 target takes TrayClip2Tag colliders.
 * Placing a first clip shows the Clip2 images. Placing a second clip untags the Clip2 objects
 * still on their trays and starts NoseZoomAnimation, which ends by asking ToolLockCount to unlock
 * the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

public class ClipCollisionScript : MonoBehaviour {


	#region VARIABLES
	ToolLockCount _ToolLockCount;
	public GameObject nose;
	public GameObject[] Clip1, Clip2;
	TrayAnimation _TrayAnimation;
	public GameObject clipTray, otherToolTray, noseBubble;
	/// <summary>
	/// Static, so it is shared by every instance and readable from other classes; it is set true
	/// when a first clip lands and is never cleared here.
	/// </summary>
	public static bool Clip1Collided;
	string justNumbers;
	SoundController _SoundController;
	ParticlesManager _ParticlesManager;
	HintManager _HintManager;
	public GameObject hint1GO, hint2GO;
	Image hint1, hint2;
	#endregion

	// Use this for initialization
	void Start () {
		_SoundController = FindObjectOfType<SoundController> ();
		_ParticlesManager = FindObjectOfType<ParticlesManager> ();
		_TrayAnimation = FindObjectOfType<TrayAnimation>();
		_ToolLockCount = FindObjectOfType<ToolLockCount>();
		_HintManager = FindObjectOfType<HintManager> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D collider){
		
		// The iTween.Count check rejects a clip whose parent still has iTween animations on it, so
		// a clip is accepted only once its tray has stopped moving.
		if (gameObject.tag == "ClipCollideTag1" && collider.tag == "TrayClip1Tag" && iTween.Count (collider.transform.parent.gameObject)<=0) {
			_SoundController.ClipSound ();
			_ParticlesManager.FinishParticlesPlay (gameObject, 0);
			hint1GO.GetComponent<Image> ().enabled = false;
			// Disabling the collider here and clearing the tag below keep a placed clip from
			// firing either branch again.
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			// Reparenting makes the clip follow the target, and SetAsFirstSibling puts it first
			// among the children, so in UI draw order it renders behind them.
			collider.transform.parent = gameObject.transform;
			collider.transform.SetAsFirstSibling ();
			string name = collider.name;
			// Keeps only the digits of the name, so moving3ClipA gives "3" and then 3; a name with
			// no digits makes int.Parse throw a FormatException.
			justNumbers = new string (name.Where (char.IsDigit).ToArray ());
			int intClipValue = int.Parse (justNumbers);
			collider.tag = "Untagged";
			Clip1Collided = true;
			// Clip2 must hold at least four elements, or this indexing throws.
			for(int i=0;i<4;i++){
				Clip2 [i].GetComponent<Image> ().enabled = true;
			}
			// Each named clip gets its own local end pose over 0.25 s: z 354 is a 6 degree
			// clockwise tilt, and 360-24 gives 336. A clip with any other name is attached but not
			// moved.
			if (collider.name == "moving1ClipA") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 354, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-183.5f, 13.3f, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving2ClipA") {
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 354, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-152, 15, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving3ClipA") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 354, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-177, 18, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving4ClipA") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 360-24, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(-142, 41, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}
		}
		else if (gameObject.tag == "ClipCollideTag2" && collider.tag == "TrayClip2Tag" && iTween.Count (collider.transform.parent.gameObject)<=0) {
			_SoundController.ClipSound ();
			_ParticlesManager.FinishParticlesPlay (gameObject, 0);
			hint2GO.GetComponent<Image> ().enabled = false;
			collider.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			collider.transform.parent = gameObject.transform;
			collider.transform.SetAsFirstSibling ();
			if (collider.name == "moving1ClipB") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 185, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(187.6f, 12.7f, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving2ClipB") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z",185, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(152, 7, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving3ClipB") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z",185, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(182, 14, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}else if (collider.name == "moving4ClipB") {				
				iTween.RotateTo(collider.gameObject, iTween.Hash("z", 177, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(151, 8, 0), "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
			}
			// GameObject.Find needs objects named trayClip1 to trayClip4. A Clip2 element still
			// under its matching tray is untagged, so it no longer matches the tag checks above.
			for(int i=0;i<4;i++){
				if (Clip2 [i].transform.IsChildOf (GameObject.Find ("trayClip" + (i + 1)).transform)) {
					Clip2 [i].tag = "Untagged";
				} 
			}
			StartCoroutine ("NoseZoomAnimation");
		}
	}


	/// <summary>
	/// Runs in a fixed order after the second clip lands: nose scale at 1 s, bubble and tray out at
	/// 1.25 s, other tray in at 1.75 s, and next tool at 2.25 s.
	/// </summary>
	IEnumerator NoseZoomAnimation()
	{
		yield return new WaitForSeconds (1f);
		nose.GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds (0.25f);
		if (Constants.CHAR_NO == 1) {
			noseBubble.GetComponent<TweenScale> ().enabled = true;
		}
		_TrayAnimation.TrayOutAnimation (clipTray);
		yield return new WaitForSeconds (0.5f);
		_TrayAnimation.TrayInAnimation (otherToolTray);
		yield return new WaitForSeconds (0.5f);
		_ToolLockCount.NextToolEnable ();
	}
}

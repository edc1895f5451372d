/*
 * Drives the dropper tool in two steps, with the branch chosen by this object's tag. The
 * DropperCollideTag branch snaps the tray dropper onto this object, disables both colliders, and
 * tweens the dropper to a fixed local pose. The DropCollideTag branch fades the parent's dirt
 * image by 0.25 alpha for each drop contact. Once DropperPointerDown.pointerCount reaches 4, it
 * marks that collider done in a static flag and plays the matching particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropperOuterCollisionScript : MonoBehaviour {

	#region VARIABLES
	Image dropperDirtImage;
	Color dropperDirtColor;
	float colorAlpha = 1f;
	DropperPointerDown _DropperPointerDown;
	/// <summary>
	/// Static, so the values are shared by every instance and persist across scene reloads until
	/// set again.
	/// </summary>
	public static bool isDrop1Done, isDrop2Done;
	ParticlesManager _ParticlesManager;
	#endregion

	// Use this for initialization
	void Start () {
		_ParticlesManager = FindObjectOfType<ParticlesManager> ();
		_DropperPointerDown = FindObjectOfType<DropperPointerDown> ();
		dropperDirtImage = gameObject.transform.parent.GetComponent<Image> ();
		// Color is a struct, so this is a copy; each change must be assigned back to
		// dropperDirtImage.color.
		dropperDirtColor = dropperDirtImage.color;
	}

	// Update is called once per frame
	void Update () {

	}


	void OnTriggerEnter2D (Collider2D collider){
		if (gameObject.tag == "DropperCollideTag" && collider.tag == "TrayDropperTag" && iTween.Count (collider.gameObject)<=0) {
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			collider.transform.parent.tag = "Untagged";
			collider.transform.parent = gameObject.transform;
			// Moves to local (31, 137, 0) and rotates to z 331 in 0.1s, relative to this object
			// after the reparent above.
			iTween.MoveTo (collider.gameObject, iTween.Hash ("position", new Vector3 (31, 137,0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (collider.gameObject, iTween.Hash ("z",331, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
		} else if (gameObject.tag == "DropCollideTag" && collider.tag == "DropTag" && iTween.Count (collider.transform.parent.gameObject)<=0) {
			// Starting from alpha 1, four contacts give 0.75, 0.5, 0.25 and then 0.
			dropperDirtColor.a -= 0.25f;
			dropperDirtImage.color = dropperDirtColor;
			Debug.Log (gameObject.name);
			// Hides the parent's child at index 1; only the names dropCollider1 and dropCollider2
			// set a flag, using particle index 0 or 1.
			if (DropperPointerDown.pointerCount >= 4) {
				gameObject.transform.parent.GetChild (1).GetComponent<Image> ().enabled = false;
				if (gameObject.name == "dropCollider1") {
					isDrop1Done = true;
					_ParticlesManager.FinishParticlesPlay (gameObject, 0);
				} else if (gameObject.name == "dropCollider2") {
					isDrop2Done = true;
					_ParticlesManager.FinishParticlesPlay (gameObject, 1);
				}
			}
		}
	}
}

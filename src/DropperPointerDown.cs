/*
 * Turns each press on a dropper into a falling drop sprite, then after four drops returns the
 * dropper to its tray and either rearms it or unlocks the next tool. PointerDown starts
 * DropperImageChange for the first four presses. On the fifth press it reparents the dropper and
 * schedules MoveBackDropper, which in turn schedules ChangeImages. isClick blocks presses while a
 * drop or the return is under way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DropperPointerDown : MonoBehaviour {

	#region VARIABLES
	public string imageLoc;
	Image dropperImage;
	bool isChange;
	/// <summary>
	/// Static, so the count is shared by every instance; Start resets it to 0.
	/// </summary>
	[HideInInspector]public static int pointerCount;
	int dropperCollideCount;
	public GameObject trayDropper, capDropper;
	Image trayDropperImage, capDropperImage;
	public Vector3 returnPosition, returnPositionTrayDropper;
	ToolLockCount _toolLockCount;
	bool isClick;
	SoundController _SoundController;
	#endregion

	// Use this for initialization
	void Start () {
		_SoundController = FindObjectOfType<SoundController> ();
		_toolLockCount = FindObjectOfType<ToolLockCount> ();
		dropperImage = gameObject.GetComponent<Image> ();
		trayDropperImage = trayDropper.GetComponent<Image> ();
		capDropperImage = capDropper.GetComponent<Image> ();
		pointerCount = 0;
	}

	// Update is called once per frame
	void Update () {
	}

	public void PointerDown(){
		print ("IsCLick : " + isClick);
		print ("pointerCount : " + pointerCount);
		if (!isClick) {
			isClick = true;
			// The count reads 0 to 3 for the four drops and 4 on the fifth press; the increment
			// then leaves it at 5 until ChangeImages sets it back to 0.
			if (pointerCount < 4) {
				_SoundController.DropperSound ();
				StartCoroutine (DropperImageChange ());
			} else if (pointerCount == 4) {
				gameObject.transform.parent = trayDropper.transform;
				Invoke ("MoveBackDropper", 0.5f);
			}
			pointerCount++;
		} 
	}

	IEnumerator DropperImageChange(){
		yield return new WaitForSeconds (0.01f);
		dropperImage.sprite = Resources.Load<Sprite> (imageLoc+ "dropper-1");
		GameObject go = new GameObject ();
		go.name = "dropGO";
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = new Vector3 (3.3f, -108.2f, 0f);
		go.transform.localRotation = Quaternion.Euler (0, 0, 29);
		go.transform.localScale = Vector3.one;
		go.tag = "DropTag";
		Image image = go.AddComponent<Image> ();
		image.sprite = Resources.Load<Sprite> ("NewNoseSurgery/drop");
		image.SetNativeSize ();
		TweenPosition tweenPos = go.AddComponent<TweenPosition> ();
		tweenPos.from = go.transform.localPosition;
		tweenPos.to = new Vector3 (go.transform.localPosition.x + 38f, go.transform.localPosition.y - 60f, 0f);
		tweenPos.duration = 0.2f;
		tweenPos.enabled = true;
		// A trigger collider plus a Rigidbody2D lets the drop raise 2D trigger events. Gravity is
		// zero, so only the tween moves it.
		BoxCollider2D boxCollider = go.AddComponent<BoxCollider2D> ();
		boxCollider.isTrigger = true;
		boxCollider.size = new Vector2 (27f, 24f);
		Rigidbody2D rigidbody = go.AddComponent<Rigidbody2D>();
		rigidbody.gravityScale = 0;
		// Waits 0.21 s, just past the 0.2 s tween, before it restores the sprite, destroys the
		// drop and accepts the next press.
		yield return new WaitForSeconds (0.21f);
		dropperImage.sprite = Resources.Load<Sprite> (imageLoc + "dropper");
		Destroy (go);
		isClick = false;
	}

	public void MoveBackDropper(){
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		isClick = false;
		Invoke ("ChangeImages", 0.2f);
	}

	public void ChangeImages(){
		gameObject.GetComponent<Image> ().enabled = false;
		capDropperImage.enabled = true;
		dropperCollideCount++;
		// The first return rearms the tray dropper's tag and this collider for another round. The
		// second return resets both counters, unlocks the next tool and clears static flags in
		// other classes, so two rounds of four drops are needed.
		if (dropperCollideCount < 2) {
				trayDropper.tag = "TrayDropperTag";
				gameObject.GetComponent<BoxCollider2D> ().enabled = true;

			pointerCount = 0;
		} else {
			pointerCount = 0;
			dropperCollideCount = 0;
			_toolLockCount.NextToolEnable ();
			DropperTouchTools.isMovingDropperAllow = false;
			DropperOuterCollisionScript.isDrop1Done = false;
			DropperOuterCollisionScript.isDrop2Done = false;
		}
	}

}

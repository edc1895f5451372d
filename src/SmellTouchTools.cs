/*
 * Drag handlers for a tray tool image. The image moves only while its imageLockNo equals
 * ToolLockCount.globalLockNo and it still has a tag. On release it tweens back to one of two fixed
 * tray points. SmellObjCollisionScript sets the tag to Untagged on a successful drop, which stops
 * any further dragging.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmellTouchTools : MonoBehaviour {

		public GameObject GameManager;
		private Image trayImage;
		private Image movingImage;

		/// <summary>
		/// These are shared statics, and Start builds returnPosition1 and returnPosition2 from
		/// them, so changing the X values after Start does not move the return points.
		/// </summary>
		public static float returnPosX1 = -121f;
		public static float returnPosX2 = 137f;
		public static Vector3 returnPosition1;
		public static Vector3 returnPosition2;
		public int imageLockNo;
		private ToolLockCount _toolLockCount;
		private FinalScript _FinalScript;

		void Start () {
				_toolLockCount = GameManager.GetComponent<ToolLockCount>();
				trayImage = this.gameObject.GetComponent<Image> ();
				movingImage = this.gameObject.GetComponent<Image> ();
				_FinalScript = FindObjectOfType<FinalScript> ();
				returnPosition1 = new Vector3 (returnPosX1,23f,0);
				returnPosition2 = new Vector3 (returnPosX2,23f,0);
		}

		void Update () {

		}
		
		public void BeginDrag(){
				print("globalLockNo : " + _toolLockCount.globalLockNo);
				print("imageLockNo : " + imageLockNo);

				if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged") {
						this.gameObject.transform.SetAsLastSibling();
				}
		}
	
	 	public void Drag () {
		
				if (_toolLockCount.globalLockNo == imageLockNo && this.gameObject.tag != "Untagged") {
						// The z of 10 sets how far in front of the main camera the mouse point is
						// projected.
						this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y,10));
				}
		}
		
		public void EndDrag1 () {

				if (this.gameObject.tag != "Untagged") {
						Debug.Log ("returnPosX1 : " + returnPosX1);

						// EndDrag1 and EndDrag2 differ only in their return point, which is given
						// in local coordinates because islocal is true.
						iTween.MoveTo (this.gameObject.gameObject, iTween.Hash ("position", returnPosition1, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
				}
	 	}

	 	public void EndDrag2 () {
				
				if (this.gameObject.tag != "Untagged") {
						Debug.Log ("returnPosX2 : " + returnPosX2);

						iTween.MoveTo (this.gameObject.gameObject, iTween.Hash ("position", returnPosition2, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
				}
		}

		public void ChangeImages(){
				movingImage.enabled = false;
		}
}

/*
 * Sets up the final screen. It shows the character picked by Constants.CHAR_NO, fills two lists
 * with 1–5 and 6–10, and picks one value from each to load a sprite for each tray image. After 1 s
 * it turns on the tray's position tween, and 0.5 s later it unlocks the next tool. Reload restarts
 * the current scene, and ShowUnity calls the ads controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalScript : MonoBehaviour {

		public GameObject[] Characters;
		private ToolLockCount _ToolLockCount;
		private int randomNo1, randomNo2;

		public GameObject trayObj1, trayObj2, tray;
		private Image trayObjImage1, trayObjImage2;
		public string imageLocation;

		private TemplateClass _TemplateClass;
		private SmellTouchTools _SmellTouchTools;
		private AdsController _AdsController;

		private List<int> barObjList1 = new List<int>();
		private List<int> barObjList2 = new List<int>();

		// Use this for initialization
		void Start () {
				_AdsController = FindObjectOfType<AdsController> ();
				_TemplateClass = new TemplateClass ();
				trayObjImage1 = trayObj1.GetComponent<Image> ();
				trayObjImage2 = trayObj2.GetComponent<Image> ();
				// CHAR_NO counts from 1, so it must be between 1 and Characters.Length.
				Characters [Constants.CHAR_NO - 1].SetActive (true);

				_ToolLockCount = FindObjectOfType<ToolLockCount> ();
				_SmellTouchTools = FindObjectOfType<SmellTouchTools> ();
				StartCoroutine (EnableFirstTool());
				InsertValues ();
				ShowItems ();
		}

		void Update () {
				if (Input.GetKey (KeyCode.C)) {
				}

				if (Input.GetKey (KeyCode.G)) {
				}
		}

		//Insert Out Values in List
		public void InsertValues(){
				
				// The loop runs for i = 1 to 5 with j five higher, which gives list 1 = [1..5] and
				// list 2 = [6..10].
				int i = 1;
				int j = 6;

				for (; i <= 5; ){			
						barObjList1.Add (i);
						barObjList2.Add (j);
						i++;
						j++;
				}
		}

		//Show Items Randomly
		public void ShowItems(){
				
				randomNo1 = _TemplateClass.PickRandomValue(barObjList1);
				randomNo2 = _TemplateClass.PickRandomValue(barObjList2);

				// The sprite path is imageLocation plus the picked number, e.g. 3 and 8. If there
				// is no such resource, the sprite is set to null.
				trayObjImage1.sprite = Resources.Load<Sprite> (imageLocation + randomNo1);
				trayObjImage2.sprite = Resources.Load<Sprite> (imageLocation + randomNo2);
		}

		private IEnumerator EnableFirstTool(){
				yield return new WaitForSeconds (1f);
				tray.GetComponent<TweenPosition> ().enabled = true;
				yield return new WaitForSeconds (0.5f);
				_ToolLockCount.NextToolEnable ();
		}

		public void Reload(){
				// Application.loadedLevel is the build index of the current scene, so this reloads
				// the same scene.
				SceneManager.LoadScene (Application.loadedLevel);
		}

		public void ShowUnity(){
				AdsController._ads.SHOW_ON_SUCCESS ();
		}
}

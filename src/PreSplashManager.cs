/*
 * Each time this scene starts, it sets the music and sound-effect flags to on in PlayerPrefs, then
 * loads SplashScreen after 5 seconds.
 */
using UnityEngine;

public class PreSplashManager : MonoBehaviour {

		void Start () {
				MyUtils.SetBool (Constants.KEY_SOUND, true);
				MyUtils.SetBool (Constants.SFX_KEY_SOUND, true);
				Invoke ("ChangeScene", 5f);
		}

		void ChangeScene(){
				Application.LoadLevel ("SplashScreen");
		}

		void Update () {
		
		}
}

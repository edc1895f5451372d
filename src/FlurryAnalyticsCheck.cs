using UnityEngine;

public class FlurryAnalyticsCheck : MonoBehaviour {
		
		void Start () {
		
		}

		void Update () {
		
		}

		public static void StartFlurry(string EventsName){

				if (Application.platform == RuntimePlatform.Android) {

				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {

				}
		}

		public static void EndSessionFlurry(){

				if (Application.platform == RuntimePlatform.Android) {

				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {

				}
		}
}

/*
 * Static helpers that pass event logging and session end to FlurryAnalytics. They do this only on
 * Android or iPhone; on any other platform, such as the editor, both calls do nothing.
 */
using UnityEngine;

public class FlurryAnalyticsCheck : MonoBehaviour {
		
		void Start () {
		
		}

		void Update () {
		
		}

		public static void StartFlurry(string EventsName){

				if (Application.platform == RuntimePlatform.Android) {
						FlurryAnalytics.LogEvent (EventsName);
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
						FlurryAnalytics.LogEvent (EventsName);
				}
		}

		public static void EndSessionFlurry(){

				if (Application.platform == RuntimePlatform.Android) {
						FlurryAnalytics.EndSession ();
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer) {
						FlurryAnalytics.EndSession ();
				}
		}
}

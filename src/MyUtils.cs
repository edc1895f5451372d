/*
 * Static wrappers around PlayerPrefs. Bools are stored as the int 1 or 0.
 */
using UnityEngine;

public class MyUtils : MonoBehaviour {
		
	 	public static void SetInt(string key, int value){
				PlayerPrefs.SetInt(key, value);
		}
		
		public static int GetInt(string key){
				return PlayerPrefs.GetInt(key);
		}
		
		public static void SetString(string key, string value){
				PlayerPrefs.SetString(key, value);
		}
		
		public static string GetString(string key){
				return PlayerPrefs.GetString(key);
		}
		
		public static void SetBool(string key, bool value){
				if (value) {
						PlayerPrefs.SetInt (key, 1);
				} 
				else {
						PlayerPrefs.SetInt (key, 0);
				}
		}
		
		public static bool GetBool(string key){
				int Bool = PlayerPrefs.GetInt (key);
				// Only the exact value 1 reads as true. A key that was never set gives
				// PlayerPrefs' default of 0, which reads as false.
				if (Bool == 1) {
						return true;
				}
				return false;
		}
}

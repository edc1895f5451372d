/*
 * Prints Arr[0] before and after calling both Change overloads, to show the difference between
 * passing an array by ref and by value.
 */
using UnityEngine;

public class PassByRefAndValueScript : MonoBehaviour {

		void Start () {
				Main ();
		}
		
		private void Main () {
				int[] Arr = new int[]{ 1, 2, 3 };
				
				print ("Arr[0] :" + Arr[0]);
				
				// After this call Arr points to the new {5,6,7} array, because the ref parameter
				// reassigned the caller's variable.
				Change (ref Arr);
				
				// This sets 888 in the shared {5,6,7} array, but the reassignment stays inside the
				// method, so the last print shows 888.
				Change (Arr);
				
				print ("Arr[0] :" + Arr[0]);
		}
		
		private void Change (ref int[] Array) {
				Array[0] = 888;
				
				print ("Array[0] :" + Array[0]);
				
				Array = new int[]{ 5, 6, 7 };
				
				print ("Array[0] :" + Array[0]);
		}
		
		private void Change (int[] Array) {
				Array[0] = 888;
				
				print ("Array[0] :" + Array[0]);
				
				Array = new int[]{ 5, 6, 7 };
				
				print ("Array[0] :" + Array[0]);
		}
}

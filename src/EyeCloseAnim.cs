using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyeCloseAnim : MonoBehaviour {

		//Animation Script
		public static bool StopAnim;
		
		//For Eyes	
		private Image eyeCloseImg;

		public string eyesLocation1;
		public string eyesLocation2;

		// Use this for initialization
		private void Start () {
				eyeCloseImg = GetComponent<Image>();
				InvokeRepeating("eyeCloseAnimation", 0.5f,3f);
		}
	
		//Eye close Animation
		public void eyeCloseAnimation(){
			StartCoroutine("EyesAnim");
		}
		private IEnumerator EyesAnim(){
			int i = 1; 
				while(i <4){
					eyeCloseImg.sprite = Resources.Load<Sprite> (eyesLocation1+Constants.CHAR_NO+eyesLocation2+i);
					eyeCloseImg.enabled = true;
					yield return new WaitForSeconds(0.08f);	
					i++;	
				}
				eyeCloseImg.enabled = false;
		}

		// Update is called once per frame
		private void Update () {
				
		}
}

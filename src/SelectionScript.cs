/*
 * Runs the level selection screen and the transition out of it. On start, each of four levels
 * whose unlock flag is stored gets its lock image hidden and its parent button made clickable. The
 * first time a level is seen unlocked, a stored pop flag is set and that button pulses.
 * LevelClicked stores the tapped index in a static field and runs a timed fade, loading screen and
 * ad sequence before loading the story scene. NurseDressup runs the same sequence into another
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectionScript : MonoBehaviour {
	
	Fade _Fade;
	SoundController _SoundController;
	/// <summary>
	/// Entries 0 to 3 stand for levels 1 to 4. Each entry is the lock Image whose parent holds the
	/// Button, so Start reads levels[3] once the fourth unlock flag is set.
	/// </summary>
	public GameObject[] levels;
	ParticlesManager _ParticlesManager;
	AdsController _AdsController;
	/// <summary>
	/// This script only switches it on, midway through a transition, and the scene load that
	/// follows replaces it.
	/// </summary>
	public GameObject loading_screen;
	// Use this for initialization
	void Start () {
		FlurryAnalyticsCheck.StartFlurry("SelectionScreen");

		_AdsController = FindObjectOfType<AdsController>();

		_ParticlesManager = FindObjectOfType<ParticlesManager>();

		_SoundController = FindObjectOfType<SoundController>();

		_Fade = FindObjectOfType<Fade>();

		if (MyUtils.GetBool (Constants.LEVEL_1_UNLOCK)) 
		{

			levels [0].GetComponent<Image> ().enabled = false;

			levels [0].transform.parent.GetComponent<Button> ().interactable = true;

			if(!MyUtils.GetBool (Constants.LEVEL_1_POP))
			{
				// The pop flag is stored before the coroutine starts, so the pulse plays on the
				// first visit after unlocking and not again.
				MyUtils.SetBool(Constants.LEVEL_1_POP,true);
				
				StartCoroutine(LevelPop(levels[0].transform.parent.gameObject));
			}

		}

		if (MyUtils.GetBool (Constants.LEVEL_2_UNLOCK)) 
		{

			levels [1].GetComponent<Image> ().enabled = false;

			levels [1].transform.parent.GetComponent<Button> ().interactable = true;

			if(!MyUtils.GetBool (Constants.LEVEL_2_POP))
			{
				MyUtils.SetBool(Constants.LEVEL_2_POP,true);
				
				StartCoroutine(LevelPop(levels[1].transform.parent.gameObject));
			}
		}

		if (MyUtils.GetBool (Constants.LEVEL_3_UNLOCK)) 
		{

			levels [2].GetComponent<Image> ().enabled = false;
			
			levels [2].transform.parent.GetComponent<Button> ().interactable = true;

			if(!MyUtils.GetBool (Constants.LEVEL_3_POP))
			{
				MyUtils.SetBool(Constants.LEVEL_3_POP,true);
				
				StartCoroutine(LevelPop(levels[2].transform.parent.gameObject));
			}
		}

		if (MyUtils.GetBool (Constants.LEVEL_4_UNLOCK)) 
		{
			
			levels [3].GetComponent<Image> ().enabled = false;
			
			levels [3].transform.parent.GetComponent<Button> ().interactable = true;

			if(!MyUtils.GetBool (Constants.LEVEL_4_POP))
			{
				MyUtils.SetBool(Constants.LEVEL_4_POP,true);
				
				StartCoroutine(LevelPop(levels[3].transform.parent.gameObject));
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void LevelClicked(int i  )
	{
		Exit.stopAtLoading = true;

		Debug.Log("set stopAtLoading :"+Exit.stopAtLoading);

		_SoundController.TapSound ();

		// A static field keeps the chosen index across the scene load.
		Constants.CHAR_NO = i;

		StartCoroutine (SceneChange ());
	}

	IEnumerator SceneChange()
	{
		_Fade.FadeInFadeOut();

		// The waits add up to 0.7 + 1.5 + 1.5 + 0.7 = 4.4 s from tap to scene load. The loading
		// screen appears at 0.7 s and the ad call comes at 2.2 s.
		yield return new WaitForSeconds(0.7f);

		loading_screen.SetActive(true);

		yield return new WaitForSeconds(1.5f);

		AdsController._ads.SHOW_LOADING_2_AD();

		yield return new WaitForSeconds(1.5f);
		
		_Fade.FadeInFadeOut();

		yield return new WaitForSeconds(0.7f);

		SceneManager.LoadScene ("StoryScene");
	}

	public void NurseDressup()
	{
		Exit.stopAtLoading = true;
		StartCoroutine(NurseDressUpScreen());
	}

	IEnumerator NurseDressUpScreen()
	{
		_Fade.FadeInFadeOut();
		
		yield return new WaitForSeconds(0.7f);
		
		loading_screen.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		AdsController._ads.SHOW_LOADING_2_AD();
		
		yield return new WaitForSeconds(1.5f);
		
		_Fade.FadeInFadeOut();
		
		yield return new WaitForSeconds(0.7f);
		
		SceneManager.LoadScene ("NurseDressUpScreen");
	}

	IEnumerator LevelPop(GameObject image)
	{		
		yield return new WaitForSeconds(1);
		
		if (MyUtils.GetBool (Constants.LEVEL_1_UNLOCK)) 
		{
			_ParticlesManager.FinishParticlesPlay(image,0);
		}

		if (MyUtils.GetBool (Constants.LEVEL_2_UNLOCK)) 
		{
			_ParticlesManager.FinishParticlesPlay(image,0);
		}

		if (MyUtils.GetBool (Constants.LEVEL_3_UNLOCK)) 
		{
			_ParticlesManager.FinishParticlesPlay(image,0);
		}

		if (MyUtils.GetBool (Constants.LEVEL_4_UNLOCK)) 
		{
			_ParticlesManager.FinishParticlesPlay(image,0);
		}

		// The pulse is a ping-pong scale from 1 to 1.1 taking 0.1 s each way. It runs for 0.4 s
		// and is then disabled and removed, so a later pop can add a new one.
		image.AddComponent<TweenScale>();
		
		image.GetComponent<TweenScale>().from = new Vector2(1,1);
		
		image.GetComponent<TweenScale>().to = new Vector2(1.10f,1.10f);
		
		image.GetComponent<TweenScale>().duration = (float)0.1;
		
		image.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
		
		image.GetComponent<TweenScale>().enabled = true;
		
		yield return new WaitForSeconds(0.4f);
		
		image.GetComponent<TweenScale>().enabled = false;
		
		Destroy(image.GetComponent<TweenScale>());
	}
}

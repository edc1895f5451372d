/*
 * Runs a settings menu that folds out from one button and back, plus the music, home and rate
 * actions. settingClick decides whether the next tap opens or closes the menu. Each tap adds fresh
 * tween components and disables the settings button until settigAnimFinish re-enables it and
 * destroys those tweens. On opening, the rate tween's finish callback calls settigAnimFinish; on
 * closing, a delayed Invoke does. The music button flips the stored sound flag and stops or starts
 * background music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingButtonsScript : MonoBehaviour {
	
	/// <summary>
	/// True when the next tap opens the menu.
	/// </summary>
	private bool settingClick = true;
	
	SoundController _SoundController;
	
	public GameObject settingBtn;
	public GameObject homeBtn;
	public GameObject musicBtn;
	public GameObject rateBtn;
	
	
	private TweenPosition homeTween;
	private TweenPosition rateTween;
	private TweenPosition musicTween;
	private TweenRotation settingRot;
	private TweenScale settingScale;
	
	private Sprite musicOnSprite;
	private Sprite musicOffSprite;
	
	private Image musicBtnImage;

	public string musicOnLocation;
	public string musicOffLocation;
	// Use this for initialization
	void Start () {
		
		_SoundController = FindObjectOfType<SoundController>();
		
		// These paths come from the inspector, and Resources.Load returns null when nothing is
		// found at a path.
		musicOnSprite = Resources.Load<Sprite>(musicOnLocation);		
		musicOffSprite = Resources.Load<Sprite>(musicOffLocation);
		
		musicBtnImage = musicBtn.GetComponent<Image>();
		musicBtnImage.sprite = musicOffSprite;
		
		// While sound is on the button shows musicOffSprite, and while it is off musicOnSprite.
		// MusicBtnClick keeps the same pairing.
		if(MyUtils.GetBool(Constants.KEY_SOUND))
		{
			musicBtnImage.sprite = musicOffSprite;
		}
		else if(!MyUtils.GetBool(Constants.KEY_SOUND))
		{
			musicBtnImage.sprite = musicOnSprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void settingBtnClick()
	{
		_SoundController.TapSound ();
		
		// This blocks taps while the tweens run, so a second tap cannot add another set
		// mid-animation. settigAnimFinish turns it back on.
		settingBtn.GetComponent<Button>().interactable = false;
		
		if(settingClick)
		{
			settingClick = false;
			
			settingScale = settingBtn.AddComponent<TweenScale>();
			settingScale.from = new Vector3(1,1,1);
			settingScale.to =new Vector3(1.25f,1.25f,1.25f);
			settingScale.duration = (float)0.1;
			settingScale.enabled = true;
			settingScale.style = UITweener.Style.PingPong;
			
			homeTween = homeBtn.AddComponent<TweenPosition>();
			homeTween.from = homeBtn.transform.localPosition ;
			// Opening moves each button by a fixed offset from where it stands, all over 0.2 s.
			// For example, home goes 2 left and 131 down, music 96 right and 102 down, and rate
			// 125 right and 3 up.
			homeTween.to =new Vector2(homeBtn.transform.localPosition.x - 2, homeBtn.transform.localPosition.y - 131);
			homeTween.duration = (float)0.2;
			homeTween.enabled = true;
			
			musicTween = musicBtn.gameObject.AddComponent<TweenPosition>();
			musicTween.from = musicBtn.transform.localPosition ;
			musicTween.to =new Vector2(musicBtn.transform.localPosition.x + 96, musicBtn.transform.localPosition.y - 102);
			musicTween.duration = (float)0.2;
			musicTween.enabled = true;
			
			rateTween = rateBtn.AddComponent<TweenPosition>();
			rateTween.from = rateBtn.transform.localPosition ;
			rateTween.to =new Vector2(rateBtn.transform.localPosition.x + 125, rateBtn.transform.localPosition.y + 3);
			rateTween.duration = (float)0.2;
			rateTween.enabled = true;
			// All three position tweens last 0.2 s, so the rate tween's finish marks the end of
			// the opening.
			rateTween.AddOnFinished(settigAnimFinish);
			
		}
		else
		{
			settingClick = true;
			
			settingScale = settingBtn.AddComponent<TweenScale>();
			settingScale.from = new Vector3(1,1,1);
			settingScale.to =new Vector3(1.25f,1.25f,1.25f);
			settingScale.duration = (float)0.1;
			settingScale.enabled = true;
			settingScale.style = UITweener.Style.PingPong;
			
			homeTween = homeBtn.AddComponent<TweenPosition>();
			homeTween.from = homeBtn.transform.localPosition;
			// Closing sends home to x = -6 at the settings button's height, and sends music and
			// rate onto the settings button's local position.
			homeTween.to =new Vector2(-6,settingBtn.transform.localPosition.y);
			homeTween.duration = (float)0.2;
			homeTween.enabled = true;
			
			musicTween = musicBtn.AddComponent<TweenPosition>();
			musicTween.from = musicBtn.transform.localPosition;
			musicTween.to =settingBtn.transform.localPosition;
			musicTween.duration = (float)0.2;
			musicTween.enabled = true;
			
			rateTween = rateBtn.AddComponent<TweenPosition>();
			rateTween.from = rateBtn.transform.localPosition;
			rateTween.to =settingBtn.transform.localPosition;
			rateTween.duration = (float)0.2;
			rateTween.enabled = true;
			
			// 0.23 s is just past the 0.2 s tweens, so they end before settigAnimFinish destroys
			// them.
			Invoke("settigAnimFinish",(float)0.23);
		}
	}
	
	public void settigAnimFinish()
	{
		settingBtn.GetComponent<Button>().interactable = true;
		
		Destroy(settingScale);
		Destroy(homeTween);
		Destroy(musicTween);
		Destroy(rateTween);
	}
	
	public void MusicBtnClick()
	{
		_SoundController.TapSound ();
		
		if(MyUtils.GetBool(Constants.KEY_SOUND))
		{
			musicBtnImage.sprite = musicOnSprite;
			
			if(_SoundController!=null)
			{
				_SoundController.StopBgMusic();
			}
			
			MyUtils.SetBool(Constants.KEY_SOUND, false);
		}
		else if(!MyUtils.GetBool(Constants.KEY_SOUND))
		{
			musicBtnImage.sprite = musicOffSprite;
			
			MyUtils.SetBool(Constants.KEY_SOUND, true);
			
			_SoundController.PlayBgMusic();
		}
		
	}
	
	public void HomeButtonClick()
	{
		_SoundController.TapSound ();
		Exit.stopAtLoading = true;
		SceneManager.LoadScene("SplashScreen");
	}

	public void HomeButtonClick2()
	{
		_SoundController.TapSound ();

		Exit.stopAtLoading = true;

		SceneManager.LoadScene("SelectionScreen");
	}
	
	public void RateButtonClick()
	{
		_SoundController.TapSound ();
		Application.OpenURL(Constants.RATE_APP_URL);
	}
}

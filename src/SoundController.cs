/*
 * Gives each game sound its own AudioSource, added to this object in Awake, and exposes one public
 * method per sound for other scripts to call. Background music starts in Start. Music and effects
 * each check their own saved on/off flag through MyUtils.GetBool, so either can be muted without
 * the other. The flags are read only when a sound is asked to play, so changing a setting does not
 * start or stop anything already playing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioSource bgMusic, tap, popIn, toolIn, finishParticle, clip, bubbleBurst, sneeze, liquid, dropper, bp;
	public AudioSource tweezer, sucker, injection, steth, gel, girlSmile, boySmile, girlOuch, boyOuch;
	public AudioSource laser, trimmer, dryer, tissue, shower;

	// one AudioSource per sound (the clips are art that is not in this repository)
	void Awake () {
		// These assignments replace any AudioSource set in the inspector with a fresh one on this
		// object. Each field gets its own source, so two sounds can play at the same time without
		// cutting each other off.
		bgMusic = Add (); tap = Add (); popIn = Add (); toolIn = Add (); finishParticle = Add (); clip = Add ();
		bubbleBurst = Add (); sneeze = Add (); liquid = Add (); dropper = Add (); bp = Add (); tweezer = Add ();
		sucker = Add (); injection = Add (); steth = Add (); gel = Add (); girlSmile = Add (); boySmile = Add ();
		girlOuch = Add (); boyOuch = Add (); laser = Add (); trimmer = Add (); dryer = Add (); tissue = Add (); shower = Add ();
	}

	AudioSource Add () {
		return gameObject.AddComponent<AudioSource> ();
	}

	void Start () {
		PlayBgMusic ();
	}

	/// <summary>
	/// If music is off here, nothing plays. Switching the setting on later starts nothing until
	/// PlayBgMusic is called again.
	/// </summary>
	public void PlayBgMusic () {
		if (MyUtils.GetBool (Constants.KEY_SOUND)) {
			bgMusic.Play ();
		}
	}

	/// <summary>
	/// Stops the music without checking the setting, so it works whatever the flag says.
	/// </summary>
	public void StopBgMusic () {
		bgMusic.Stop ();
	}

	// effects play only while the sound effects are on
	void PlaySound (AudioSource sound) {
		if (MyUtils.GetBool (Constants.SFX_KEY_SOUND)) {
			sound.Play ();
		}
	}

	/// <summary>
	/// Each method from here down plays one source through PlaySound. Every effect therefore obeys
	/// SFX_KEY_SOUND and never the music key.
	/// </summary>
	public void TapSound () { PlaySound (tap); }
	public void PopInSound () { PlaySound (popIn); }
	public void ToolIn () { PlaySound (toolIn); }
	public void FinishPaeticleSound () { PlaySound (finishParticle); }
	public void ClipSound () { PlaySound (clip); }
	public void BubbleBurstSound () { PlaySound (bubbleBurst); }
	public void SneezeSound () { PlaySound (sneeze); }
	public void LiquidSound () { PlaySound (liquid); }
	public void DropperSound () { PlaySound (dropper); }
	public void BpSound () { PlaySound (bp); }
	public void TweezerSound () { PlaySound (tweezer); }
	public void SuckerSound () { PlaySound (sucker); }
	public void InjectionSound () { PlaySound (injection); }
	public void StehtSound () { PlaySound (steth); }
	public void GelSound () { PlaySound (gel); }
	public void GirlSmileSound () { PlaySound (girlSmile); }
	public void BoySmileSound () { PlaySound (boySmile); }
	public void GirlOuchSound () { PlaySound (girlOuch); }
	public void BoyOuchSound () { PlaySound (boyOuch); }
	public void LaserSound () { PlaySound (laser); }
	public void TrimmerSound () { PlaySound (trimmer); }
	public void DryerSound () { PlaySound (dryer); }
	public void TissueSound () { PlaySound (tissue); }
	public void ShowerSound () { PlaySound (shower); }
}

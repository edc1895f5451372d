/*
 * Fades four dirt spots while the laser tool rests on them, and retires the laser once all four
 * are cleared. A static counter, shared by every instance, counts the cleared spots. When it
 * reaches 4, the tool is untagged, sent back to the tray and has its images swapped, and then
 * ToolLockCount enables the next tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LaserCollisionScript : MonoBehaviour {

	Image laserDirtImage;
	Color laserDirtColor;
	public GameObject trayLaser;
	/// <summary>
	/// Static, so it is shared across all dirt spots. Start resets it to 0.
	/// </summary>
	static int laserCount = 0;
	public Vector3 returnPosition;
    ToolLockCount _ToolLockCount;
    SoundController _SoundController;
    ParticlesManager _ParticlesManager;
    /// <summary>
    /// Set when each named spot clears, and all set back to false after the fourth spot.
    /// </summary>
    public static bool isLaserDone1;
    public static bool isLaserDone2;
    public static bool isLaserDone3;
    public static bool isLaserDone4;

    void Start () {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        laserDirtImage = gameObject.GetComponent<Image>();
		laserDirtColor = laserDirtImage.color;
		laserCount = 0;
	}

	void Update () {
		
	}

	void OnTriggerStay2D (Collider2D collider) 
	{
		// The tool only counts when it is not running an iTween move, so a laser tweening back to
		// the tray does not clean.
		if (gameObject.tag == "LaserCollideTag" && collider.tag == "TrayLaserTag" && iTween.Count(collider.transform.parent.gameObject) <= 0) 
		{ 
            if (!_SoundController.laser.isPlaying)
            {
                _SoundController.laser.Play();
            }
			// Each call to FadeIn lowers the alpha a little, first after 0.1 seconds and then
			// every 0.4 seconds.
			InvokeRepeating ("FadeIn", 0.1f, 0.4f);
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
        // Leaving the spot pauses the fade. Alpha is kept in laserDirtColor, so fading resumes
        // from the same value on the next contact.
        CancelInvoke("FadeIn");
        _SoundController.laser.Stop();
    }

	public void FadeIn ()
	{
		if (laserDirtColor.a > 0.2f)
		{
			// Starting from an alpha of 1, it takes 800 calls to pass 0.2.
			laserDirtColor.a -= 0.001f;
			laserDirtImage.color = laserDirtColor;
		} 
		else 
		{
			CancelInvoke ("FadeIn");
			// Turns off the collider so a cleared spot cannot trigger again or be counted twice.
			gameObject.GetComponent <BoxCollider2D>().enabled = false;
			gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            if (gameObject.name == "laserDirt1")
            {
                isLaserDone1 = true;
                _ParticlesManager.FinishParticlesPlay(gameObject, 0);
            }
            if (gameObject.name == "laserDirt2")
            {
                isLaserDone2 = true;
                _ParticlesManager.FinishParticlesPlay(gameObject, 1);
            }
            if (gameObject.name == "laserDirt3")
            {
                isLaserDone3 = true;
                _ParticlesManager.FinishParticlesPlay(gameObject, 2);
            }
            if (gameObject.name == "laserDirt4")
            {
                isLaserDone4 = true;
                _ParticlesManager.FinishParticlesPlay(gameObject, 3);
            }
            laserCount++;
			// The fourth cleared spot, in any order, retires the laser and resets the counter and
			// the flags.
			if (laserCount == 4)
			{
                _SoundController.laser.Stop();
                trayLaser.tag = "Untagged";
				trayLaser.transform.GetChild(0).GetComponent <BoxCollider2D>().enabled = false;
				iTween.MoveTo (trayLaser.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true, "easetype", iTween.EaseType.linear));
				StartCoroutine (ChangeImages (trayLaser.gameObject));
				laserCount = 0;
                isLaserDone1 = false;
                isLaserDone2 = false;
                isLaserDone3 = false;
                isLaserDone4 = false;
            }
		}
	}

	IEnumerator ChangeImages(GameObject image)
	{
		// Waits a bit longer than the 0.25 second return tween before swapping the visible images.
		yield return new WaitForSeconds (0.2f);
		image.GetComponent<Image> ().enabled = true;
		image.transform.GetChild(0).GetComponent <Image> ().enabled = false;
        _ToolLockCount.NextToolEnable();
    }
}

/*
 * Fades a dirt image a little each time the tray tissue enters its trigger while the tissue has no
 * running iTween. When the dirt's alpha has reached zero, the next such entry disables its
 * collider and child image, sets its finish flag and plays finish particles. A static counter
 * shared by every instance tallies cleared dirts, and the second one stops the sound, untags and
 * disables the tissue, tweens it back and then hides it and enables the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TissueDirtCollisionScript : MonoBehaviour
{
	private Image dirtImage;
	private Color dirtColor;

	/// <summary>
	/// Static, so every dirt instance shares it, and each instance's Start resets it to zero.
	/// </summary>
	private static int tissueDirtCount;

	public Vector3 returnPosition;

	ToolLockCount _ToolLockCount;
	SoundController _SoundController;
	ParticlesManager _ParticlesManager;
	
	public static bool isDirt1Finish;
	public static bool isDirt2Finish;

	// Use this for initialization
	void Start ()
	{
		_ParticlesManager = FindObjectOfType<ParticlesManager>();

		_SoundController = FindObjectOfType<SoundController>();

		_ToolLockCount = FindObjectOfType<ToolLockCount>();

		dirtImage = GetComponent<Image> ();

		dirtColor = dirtImage.color;

		tissueDirtCount = 0;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(gameObject.tag == "TissueScreen2CollideTag" && collider.tag == "TrayTissueTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
		{	
			if(!_SoundController.tissue.isPlaying)
			{
				_SoundController.TissueSound();
			}

			// Each entry removes 0.05 alpha, so a dirt starting at 1 needs about twenty entries
			// before the else branch runs.
			if(dirtColor.a > 0)
			{
				dirtColor.a -= 0.05f;
				dirtImage.color = dirtColor;	
			}
			else
			{		
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;

				if(gameObject.name == "tissueDirt1")
				{
					isDirt1Finish=true;
					_ParticlesManager.FinishParticlesPlay(gameObject,0);

				}
				else if(gameObject.name == "tissueDirt2")
				{
					isDirt2Finish=true;
					_ParticlesManager.FinishParticlesPlay(gameObject,1);
				}

				tissueDirtCount++;

				// Two dirts must be cleared, in any order, before the tissue is sent back.
				if(tissueDirtCount==2)
				{
					_SoundController.tissue.Stop();

					collider.transform.parent.tag = "Untagged";
					collider.GetComponent<BoxCollider2D>().enabled = false;

					iTween.MoveTo(collider.gameObject,iTween.Hash("position",returnPosition,"time",0.25,"islocal",true,"easetype",iTween.EaseType.linear));

					StartCoroutine(ChangeImages(collider.gameObject));
					
					// Resetting the counter and flags here lets a later pair of dirts start
					// counting from zero.
					tissueDirtCount =0;

					isDirt1Finish = false;
					isDirt2Finish = false;
				}
			}
		}
	}

	IEnumerator ChangeImages(GameObject image)
	{
		// The 0.2 second wait is shorter than the 0.25 second return tween, so the image is hidden
		// just before it arrives.
		yield return new WaitForSeconds(0.2f);

		image.GetComponent<Image>().enabled = false;

		_ToolLockCount.NextToolEnable();
	}
}

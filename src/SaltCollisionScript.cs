/*
 * Plays the salt-and-sneeze step. A TraySaltTag collider counts only when it enters this
 * SaltCollideTag trigger after its parent has stopped tweening. The salt is then untagged, both
 * colliders are turned off, the salt is reparented here and its Animator runs. EnableTweenAnim
 * shakes it three times with a particle burst each time, sends it back to the tray, swells the
 * nose and plays the sneeze. It then fades the splash and calls NextToolEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaltCollisionScript : MonoBehaviour {

	public Vector3 returnPos;
	public GameObject traySalt;
	public GameObject nose;
	public GameObject sneezeSplash;
    ToolLockCount _ToolLockCount;
    SoundController _SoundController;
    int particleCount;

	void Start () {
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        _SoundController = FindObjectOfType<SoundController>();
    }

	void Update () {

	}
		
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (gameObject.tag == "SaltCollideTag" && collider.tag == "TraySaltTag" && iTween.Count(collider.transform.parent.gameObject) <= 0) 
		{ 
			// Untagging the parent keeps this check from passing again for the same tray.
			collider.transform.parent.tag = "Untagged";
			collider.GetComponent <BoxCollider2D>().enabled = false;
			gameObject.GetComponent <BoxCollider2D>().enabled = false;
			gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
			// Reparenting keeps the salt with this object during its local-position shakes.
			// MoveBackTool later puts it back under traySalt.
			collider.transform.parent = this.gameObject.transform;
			collider.GetComponent<Animator>().enabled = true;
			StartCoroutine (EnableTweenAnim ( collider.gameObject ));
		}
	}
		
	IEnumerator EnableTweenAnim(GameObject image)
	{
		yield return new WaitForSeconds (0.5f);
		image.GetComponent<Animator>().enabled = false;
		while(particleCount < 3)
		{
			// Each pass makes a 0.1 s move to one local point and fires a burst after 0.2 s. A 0.1
			// s move back follows, then a 0.1 s wait, so one pass takes about 0.4 s.
			iTween.MoveTo (image.gameObject, iTween.Hash ("position", new Vector3 (-92, 147, 0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.2f);
			image.transform.GetChild(0).GetComponent<ParticleSystem> ().Play ();
			yield return new WaitForSeconds (0.1f);
			iTween.MoveTo (image.gameObject, iTween.Hash ("position", new Vector3 (-113, 168, 0), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.1f);
			particleCount++;
			if(particleCount >= 3)
			{
				// The salt returns 0.5 s later, while the nose grows to 1.6 over 0.7 s and then
				// snaps to 1.3.
				StartCoroutine (MoveBackTool(image.gameObject));
				iTween.ScaleTo (nose.gameObject, iTween.Hash ("scale", new Vector3 (1.6f, 1.6f, 1.6f), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.75f);
				iTween.ScaleTo (nose.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.03f, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.02f);
                _SoundController.SneezeSound();
                sneezeSplash.GetComponent <TweenScale>().enabled = true;
				yield return new WaitForSeconds (0.5f);
				// Fades the splash alpha over 3 s, ignoring time scale. The image is disabled just
				// after the fade ends, before the next tool is unlocked.
				sneezeSplash.GetComponent<Image>().CrossFadeAlpha(0f, 3f, true);
				yield return new WaitForSeconds (3.1f);
				sneezeSplash.GetComponent <Image>().enabled = false;
                _ToolLockCount.NextToolEnable();
            }
		}
	}

	IEnumerator MoveBackTool(GameObject image)
	{
		yield return new WaitForSeconds (0.5f);
		image.transform.parent = traySalt.transform;
		iTween.MoveTo (traySalt.gameObject, iTween.Hash ("position", returnPos, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (image.gameObject, iTween.Hash ("z", 0, "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		StartCoroutine (ChangeImages(image.gameObject));
	}

	IEnumerator ChangeImages(GameObject image)
	{
		yield return new WaitForSeconds (0.2f);
		image.GetComponent<Image> ().enabled = false;
		traySalt.GetComponent<Image> ().enabled = true;
	}
}

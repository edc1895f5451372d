/*
 * Turns a dragged tray cap into the worn cap and then leaves the scene. A trigger hit counts only
 * while this object is tagged CapCollideTag, the other is tagged TrayCapTag and no iTween is still
 * moving it. The cap is then used up, and the digits in its name pick this object's sprite.
 * MoveBackPanel waits a second, reverses the tray panel tween and fades, and ChangeScene later
 * unlocks level 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class CapCollisionScript : MonoBehaviour
{
	public string imagePath;
	public static string tag;
	DressUpScript _DressUpScript;
	Fade _Fade;
    void Start ()
    {
		_Fade = FindObjectOfType<Fade>();
    }

    void Update ()
    {
    }

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (gameObject.tag == "CapCollideTag" && collider.tag == "TrayCapTag" && iTween.Count (collider.gameObject) <= 0)
		{
			collider.tag = "Untagged";

			// Keeps only the digits, so a cap named Cap12 gives 12. DressUpScript reads this
			// static field in its Start.
			tag = new string(collider.name.Where(Char.IsDigit).ToArray());
			gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			collider.GetComponent <Image> ().enabled = false;
			collider.GetComponent <BoxCollider2D> ().enabled = false;
			gameObject.GetComponent <Image> ().sprite = Resources.Load<Sprite> (imagePath + tag);
			StartCoroutine (MoveBackPanel (collider.gameObject));
		}
	}

	IEnumerator MoveBackPanel(GameObject image)
	{
		yield return new WaitForSeconds (1f);
		image.transform.parent.GetComponent <TweenPosition> ().PlayReverse ();
        Exit.stopAtLoading = true;
        _Fade.FadeIn();
        // ChangeScene runs 1.5 s after the fade starts, which is 2.5 s after the drop.
        Invoke("ChangeScene", 1.5f);
        
    }

    public void ChangeScene()
    {
        MyUtils.SetBool(Constants.LEVEL_1_UNLOCK, true);
        SceneManager.LoadScene("SelectionScreen");
    }
}

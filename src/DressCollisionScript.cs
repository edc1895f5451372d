/*
 * Handles dresses the way the cap collider handles caps. A TrayDressTag object that has finished
 * tweening is untagged, hidden and loses its collider, and this object shows imagePath plus the
 * digits of its name. The scene does not change here. Instead, the coroutine reverses the tray
 * panel and then has DressUpScript slide the cap panel in.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
public class DressCollisionScript : MonoBehaviour
{
	public string imagePath;
	public static string tag;
	DressUpScript _DressUpScript;
	public GameObject capPanel;
    void Start ()
	{
		_DressUpScript = FindObjectOfType<DressUpScript>();
	}

	void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (gameObject.tag == "DressCollideTag" && collider.tag == "TrayDressTag" && iTween.Count (collider.gameObject) <= 0)
        {
            collider.tag = "Untagged";

            tag = new string(collider.name.Where(Char.IsDigit).ToArray());
            gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			collider.GetComponent <Image> ().enabled = false;
			collider.GetComponent <BoxCollider2D> ().enabled = false;
			gameObject.GetComponent <Image> ().sprite = Resources.Load<Sprite> (imagePath + tag);
			StartCoroutine (MoveBackPanel(collider.gameObject));
        }
    }

    IEnumerator MoveBackPanel(GameObject image)
	{
		yield return new WaitForSeconds(1f);
		image.transform.parent.GetComponent <TweenPosition> ().PlayReverse();
		yield return new WaitForSeconds (0.3f);
		// The coroutine is started by name on DressUpScript, so it runs there. EnableAnim waits
		// another 0.8 s, so the cap panel starts moving about 2.1 s after the drop.
		_DressUpScript.StartCoroutine("EnableAnim", capPanel.gameObject);
	}
}

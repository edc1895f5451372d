/*
 * Shows the chosen outfit. Start loads the dress and cap sprites from the path fields plus the
 * digit strings kept in the static tag fields of the two collision scripts, then slides dressPanel
 * in. EnableAnim enables a TweenPosition after 0.8 s, and DressCollisionScript also starts it by
 * name for the cap panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DressUpScript : MonoBehaviour
{
	public GameObject dressPanel;
	public GameObject dress;
	public GameObject cap;
	public string imagePathDress;
	public string imagePathCap;

    void Start ()
    {
		print("DressCollisionScript :" + DressCollisionScript.tag);
		print("CapCollisionScript :" + CapCollisionScript.tag);
		dress.GetComponent<Image>().sprite = Resources.Load<Sprite>(imagePathDress + DressCollisionScript.tag);
		cap.GetComponent<Image>().sprite = Resources.Load<Sprite>(imagePathCap + CapCollisionScript.tag);
		StartCoroutine(EnableAnim(dressPanel.gameObject));
	}

	void Update ()
	{
	}

	IEnumerator EnableAnim(GameObject image)
	{
		yield return new WaitForSeconds (0.8f);
		image.GetComponent <TweenPosition> ().enabled = true;
	}
}

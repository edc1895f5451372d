/*
 * When DisableGel is called, each object in GelArray and its first child fade to transparent over
 * one second, ignoring time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GelImageDisable : MonoBehaviour {

    public GameObject[] GelArray;

	// Use this for initialization
	void Start () {
		
	}

    public void DisableGel()
    {
        for (int i = 0; i < GelArray.Length; i++)
        {
            GelArray[i].GetComponent<Image>().CrossFadeAlpha(0f, 1f, true);

            GelArray[i].transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0f, 1f, true);
        }
    }
}

/*
 * Controls which shelf items can be picked by tagging or untagging them. It also runs the intro
 * animations as a chain of coroutines, each stage starting the next: the dropper popup and dim
 * background, then the shelf items one by one, then the bar and its three children.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class HandlingTags : MonoBehaviour
{
    public GameObject[] ShelfObjects;
    public GameObject dropperPopup;
    public GameObject bar;
    public GameObject TransBg;

    private SoundController _SoundController;

    void Start()
    {
        _SoundController = FindObjectOfType<SoundController>();
    }

    void Update()
    {

    }

    public void RestrictObjects()
    {
        for (int i = 0; i < ShelfObjects.Length; i++)
        {
            ShelfObjects[i].tag = "Untagged";
        }
    }

    public void AllowObjects()
    {
        for (int i = 0; i < ShelfObjects.Length; i++)
        {
            // Tags are built from the array index, so item 2 becomes ShelfItemTag2; each such tag
            // must be defined in the project, or Unity throws on assignment.
            ShelfObjects[i].tag = "ShelfItemTag" + i;
        }
    }
    IEnumerator EnableDropperPopupAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        _SoundController.PopInSound();
        dropperPopup.GetComponent<TweenPosition>().enabled = true;
        TransBg.GetComponent<Image>().enabled = true;

        // to start the shelf animation
        StartCoroutine(EnableShelfAnimations());
    }

    IEnumerator EnableShelfAnimations()
    {
        yield return new WaitForSeconds(1f);
        // Items scale in 0.1 s apart, so five shelf items take 0.5 s before the bar stage starts.
        for (int i = 0; i < ShelfObjects.Length; i++)
        {
            _SoundController.ToolIn();
            ShelfObjects[i].GetComponent<TweenScale>().enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

        //on the completion of shelf animation the bar animation has to start
        StartCoroutine(EnableBarAnimation());
    }

    IEnumerator EnableBarAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        _SoundController.PopInSound();
        bar.GetComponent<TweenPosition>().enabled = true;

        yield return new WaitForSeconds(0.5f);
        // The bar must have at least three children, or GetChild throws.
        for (int i = 0; i < 3; i++)
        {
            _SoundController.ToolIn();
            bar.transform.GetChild(i).GetComponent<TweenScale>().enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

    }
}

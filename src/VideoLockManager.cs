/*
 * Unlocks a tool after a rewarded ad: pressing a video icon requests the ad, waits 1.5 seconds,
 * then reads the static AdsController.videoResult. On "Shown" it hides the icon and sends
 * UnlockedItem with the clip number to toolToUnlock.
 */
using System.Collections;
using System.Collections.Generic;
using TigerForge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VideoLockManager : MonoBehaviour {
    AdsController _adsController;
    public GameObject[] videoIcon;
    public GameObject toolToUnlock;
    bool isPressed;

    public bool canPlayVideo;
	// Use this for initialization
	void Start () {
        _adsController = FindObjectOfType<AdsController>();
        // Clears any result left from an earlier request, so a stale "Shown" cannot unlock a tool.
        AdsController.videoResult = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void VideoIconPointerDown(int clipNo)
    {
        if (isPressed == false)
        {
            isPressed = true;
            AdsController._ads.SHOW_REWARDED();
            StartCoroutine(UnlockVideoE(clipNo));
        }
    }

    IEnumerator UnlockVideoE(int clipNo)
    {
        yield return new WaitForSeconds(1.5f);
        if (AdsController.videoResult == "Shown")
        {
            // Icons are indexed from clip 2: clipNo 2 hides videoIcon[0], and clipNo 3 hides
            // videoIcon[1].
            videoIcon[clipNo - 2].SetActive(false);
            toolToUnlock.SendMessage("UnlockedItem", clipNo);
            isPressed = false;
            Debug.Log("Unlocked");
        }
        else if (AdsController.videoResult == "Skipped")
        {
            yield break;
        }
        else if (AdsController.videoResult == "VideoFailed")
        {
        }
       
    }
}

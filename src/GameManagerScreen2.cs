/*
 * Logs an analytics session for the chosen character on this screen and, one second later, slides
 * the bottom tray in.
 */
using UnityEngine;

public class GameManagerScreen2 : MonoBehaviour
{
    TrayAnimation _TrayAnimation;
    // Use this for initialization
    void Start()
    {
        // Only CHAR_NO values 1 to 4 start a session; any other value logs nothing.
        if (Constants.CHAR_NO == 1)
        {
            FlurryAnalyticsCheck.StartFlurry("Character1_Screen_2");
        }
        else if (Constants.CHAR_NO == 2)
        {
            FlurryAnalyticsCheck.StartFlurry("Character2_Screen_2");
        }
        else if (Constants.CHAR_NO == 3)
        {
            FlurryAnalyticsCheck.StartFlurry("Character3_Screen_2");
        }
        else if (Constants.CHAR_NO == 4)
        {
            FlurryAnalyticsCheck.StartFlurry("Character4_Screen_2");
        }


        _TrayAnimation = FindObjectOfType<TrayAnimation>();
        // Invoke looks the method up by name, so renaming TrayInAnimation silently stops the tray.
        Invoke("TrayInAnimation", 1f);
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void TrayInAnimation()
    {
        // GameObject.Find only finds an active object named bottomClipTray; if none exists, this
        // line throws.
        _TrayAnimation.TrayInAnimation(GameObject.Find("bottomClipTray").gameObject);
    }

}

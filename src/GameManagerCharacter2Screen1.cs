/*
 * Logs a Flurry screen name that matches Constants.CHAR_NO when it is 2, 3 or 4, and logs nothing
 * for other values. One second later it asks the scene's ToolLockCount to enable the next tool.
 */
using UnityEngine;


public class GameManagerCharacter2Screen1 : MonoBehaviour
{
    private ToolLockCount _ToolLockCount;

    void Start()
    {
        if (Constants.CHAR_NO == 2)
        {
            FlurryAnalyticsCheck.StartFlurry("GameManagerCharacter2Screen1");
        }
        if (Constants.CHAR_NO == 3)
        {
            FlurryAnalyticsCheck.StartFlurry("GameManagerCharacter3Screen1");
        }
        if (Constants.CHAR_NO == 4)
        {
            FlurryAnalyticsCheck.StartFlurry("GameManagerCharacter4Screen1");
        }
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
        Invoke("EnableFirstTool", 1.0f);
    }

    void Update()
    {

    }

    public void EnableFirstTool()
    {
        _ToolLockCount.NextToolEnable();
    }


}

/*
 * Ends the sucker tool's drag whenever this object takes a physics collision, through the
 * SuckerTouchTool found at Start.
 */
using UnityEngine;
using System.Collections;

public class SuckerCollisionWithWall : MonoBehaviour
{
    public GameObject suckerTool;
    SuckerTouchTool _SuckerTouchTool;

    // Use this for initialization
    void Start()
    {
        _SuckerTouchTool = FindObjectOfType<SuckerTouchTool>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fires only for non-trigger collisions, and for any colliding object whatever its tag.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        _SuckerTouchTool.EndDrag();
    }

    IEnumerator EnableTag(GameObject image)
    {
        // After two seconds the given object loses its tag.
        yield return new WaitForSeconds(2f);
        image.gameObject.tag = "Untagged";
    }
}

/*
 * Snaps whatever enters this trigger to a fixed local z rotation over 0.1 s, chosen by this
 * collider's name: collider1 gives -86 degrees, collider3 gives 89, and collider2 and collider4
 * give 0.
 */
using UnityEngine;

public class SuckerCollisionWithBox : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The branches compare this object's name, so renaming a collider object turns off its
    /// rotation; any other name does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        //Collider edges.
        if (gameObject.name == "collider1")
        {
            iTween.RotateTo(collider.gameObject, iTween.Hash("z", -86f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        if (gameObject.name == "collider2")
        {

            iTween.RotateTo(collider.gameObject, iTween.Hash("z", 0f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        if (gameObject.name == "collider3")
        {
            iTween.RotateTo(collider.gameObject, iTween.Hash("z", 89f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        if (gameObject.name == "collider4")
        {
            iTween.RotateTo(collider.gameObject, iTween.Hash("z", 0f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }

    }


}

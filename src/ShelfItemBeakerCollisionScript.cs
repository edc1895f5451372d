/*
 * Collects the three required shelf items into a beaker. When a beakerCollider object touches a
 * shelf item whose tag number equals one of RandomNumberGen's three numbers, the item is
 * reparented to the beaker, swirled, and then sent back to its shelf slot. The digits in the
 * item's tag select the matching jar and bar images by name and the index into returnPosition.
 * HandlingTags.RestrictObjects is called when an item is taken and AllowObjects when it is
 * returned. After the third return, the stick's TweenPosition starts and the shared counter
 * resets.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class ShelfItemBeakerCollisionScript : MonoBehaviour
{
    private RandomNumberGen _RandomNumberGen;
    private HandlingTags _HandlingTags;

    public Vector3 setPosition;
    /// <summary>
    /// Indexed by the number parsed from an item's tag, so it needs an entry at every tag number in
    /// use.
    /// </summary>
    public Vector3[] returnPosition;
    /// <summary>
    /// Start fades the first 8 entries, so this needs at least 8.
    /// </summary>
    public GameObject[] jarItems;

    private string jarItem = "jarItem-";
    private string barItem = "barItem-";
    private string justNumbers;
    /// <summary>
    /// Holds the number from the most recent pickup; MoveBackObj reads it when it sends an item
    /// back.
    /// </summary>
    private int stringToInt;
    public GameObject shelf;
    public GameObject beakerStick;
    /// <summary>
    /// Static, so all instances share one count of returned items; it is reset in Start and after
    /// the third return.
    /// </summary>
    static int itemCount;

    public GameObject stick;

    void Start()
    {
        _RandomNumberGen = FindObjectOfType<RandomNumberGen>();
        _HandlingTags = FindObjectOfType<HandlingTags>();
        FadeOutJarItems(8, 0f);
        itemCount = 0;
    }

    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // to make beaker follows shelf item
        if (gameObject.tag == "beakerCollider")
        {
            // Only ShelfItemTag followed by a current random number counts; for example, randomNo2
            // = 4 matches "ShelfItemTag4".
            if (collider.tag == "ShelfItemTag" + _RandomNumberGen.randomNo1 || collider.tag == "ShelfItemTag" + _RandomNumberGen.randomNo2 || collider.tag == "ShelfItemTag" + _RandomNumberGen.randomNo3)
            {
                // check the number of animations going on, Cathecking double triggering
                if (iTween.Count(collider.gameObject) <= 0)
                {
                    collider.transform.parent = gameObject.transform;
                    // Disabling the collider here and clearing the tag below stop the same item
                    // from triggering again.
                    collider.GetComponent<BoxCollider2D>().enabled = false;

                    // Keeps only the digits: "ShelfItemTag4" gives "4", which selects "jarItem-4",
                    // "barItem-4" and returnPosition[4].
                    justNumbers = new string(collider.tag.Where(char.IsDigit).ToArray());
                    stringToInt = int.Parse(justNumbers);

                    //Changing alpha of jar items and shelf items
                    (GameObject.Find(jarItem + justNumbers).GetComponent<Image>()).CrossFadeAlpha(1f, 2f, true); // 2 seconds
                    (GameObject.Find(barItem + justNumbers).GetComponent<Image>()).CrossFadeAlpha(0.5f, 1f, true);

                    collider.tag = "Untagged";
                    // shelfItem-6 goes to its own fixed local position instead of setPosition.
                    if (collider.name == "shelfItem-6")
                    {
                        iTween.MoveTo(collider.gameObject, iTween.Hash("position", new Vector3(53f, 184f, 0f), "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(collider.gameObject, iTween.Hash("position", setPosition, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));
                    }

                    // for swirl effect
                    collider.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                    // swirl spinning
                    collider.GetComponent<TweenRotation>().enabled = true;

                    // shelf item removing from the shelf would be true.
                    _HandlingTags.RestrictObjects();

                    StartCoroutine("MoveBackObj", collider.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// shelfItem-6 stops its particles at 1.5 s and reverses its rotation at 3 s. Other items stop
    /// both at 2 s. Every item then waits 0.2 s more before going back.
    /// </summary>
    IEnumerator MoveBackObj(GameObject image)
    {
        if (image.name == "shelfItem-6")
        {
            yield return new WaitForSeconds(1.5f);
            image.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            yield return new WaitForSeconds(1.5f);
            image.GetComponent<TweenRotation>().PlayReverse();
        }
        else
        {
            yield return new WaitForSeconds(2f);
            image.GetComponent<TweenRotation>().enabled = false;
            image.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        }

        yield return new WaitForSeconds(0.2f);
        // Reparented before the move, so the islocal target is in the shelf's space.
        image.transform.parent = shelf.transform;
        iTween.MoveTo(image.gameObject, iTween.Hash("position", returnPosition[stringToInt], "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

        itemCount++;

        //Shelf items removing from the shelf would be false.
        _HandlingTags.AllowObjects();
        if (itemCount == 3)
        {
            stick.GetComponent<TweenPosition>().enabled = true;
            stick.transform.parent.SetAsLastSibling();
            itemCount = 0;
        }
    }

    /// <summary>
    /// Fades jarItems 0 through condition-1 to transparent; a duration of 0 hides them at once.
    /// </summary>
    public void FadeOutJarItems(int condition, float duration)
    {
        for (int i = 0; i < condition; i++)
            (jarItems[i].GetComponent<Image>()).CrossFadeAlpha(0f, duration, true);
    }

    /// <summary>
    /// Started by name from StickCollisionScript after the stirring; it slides the beaker's parent
    /// with its TweenPosition and retags it BeakerTagGO.
    /// </summary>
    IEnumerator MoveBeakerAside()
    {
        yield return new WaitForSeconds(0.3f);
        transform.gameObject.transform.parent.GetComponent<TweenPosition>().enabled = true;
        transform.gameObject.transform.parent.tag = "BeakerTagGO";
    }
}

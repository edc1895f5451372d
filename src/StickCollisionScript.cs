using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StickCollisionScript : MonoBehaviour
{
    public GameObject jarMixture;
    Image jarMixtureImage;

    ShelfItemBeakerCollisionScript _ShelfItemBeakerCollisionScript;
    DropperCollisionScript _DropperCollisionScript;

    void Start()
    {
        _ShelfItemBeakerCollisionScript = FindObjectOfType<ShelfItemBeakerCollisionScript>();
        _DropperCollisionScript = FindObjectOfType<DropperCollisionScript>();
        jarMixtureImage = jarMixture.GetComponent<Image>();
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (gameObject.tag == "beakerCollider" && collider.tag == "StickTag" && iTween.Count(collider.transform.parent.gameObject) <= 0)
        {
            collider.tag = "Untagged";
            // to remove double triggering by applying count check and accordingly applying tag as Untagged
            collider.GetComponent<BoxCollider2D>().enabled = false;

            collider.transform.parent = gameObject.transform.parent;
            //  making sure stick is being placed in a right position (behind dropper's cup)
            collider.transform.SetSiblingIndex(gameObject.transform.GetSiblingIndex());

            collider.GetComponent<Animator>().enabled = true;

            StartCoroutine(EnableRotation(collider.gameObject));

        }

    }
    // waiting while the stick goes inside the beaker
    IEnumerator EnableRotation(GameObject image)
    {
        yield return new WaitForSeconds(1.5f);
        //sretching mixture
        image.GetComponent<TweenRotation>().enabled = true;
        jarMixtureImage.CrossFadeAlpha(1f, 3f, true);
        // sparkles in the mixture
        _ShelfItemBeakerCollisionScript.FadeOutJarItems(7, 3f);
        //stop the swirl
        StartCoroutine(StopRotation(image.gameObject));

    }

    // for stopping the rotation on stick's mixture and move the stick back
    IEnumerator StopRotation(GameObject image)
    {
        yield return new WaitForSeconds(3f);
        image.GetComponent<TweenRotation>().enabled = false;
        image.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        image.GetComponent<Animator>().SetBool("StickBackBool", true);

        // to move the beaker to aside
        _ShelfItemBeakerCollisionScript.StartCoroutine("MoveBeakerAside");
        _DropperCollisionScript.StartCoroutine("MoveDropperCupIn");

        yield return new WaitForSeconds(2);
        image.GetComponent<Image>().enabled = false;
    }
}

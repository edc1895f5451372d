/*
 * Plays a face expression on the Image attached to this GameObject by swapping in sprites loaded
 * from Resources. A full sequence shows six frames forward, holds for a delay, shows the six
 * frames backward and then hides the image. Key S plays the smile and key A the sad sequence, each
 * with a one-second hold; keys D and F play only the forward or only the backward half of the sad
 * frames and leave the last frame showing. Start must run first, because every sequence writes to
 * the Image it caches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExpressionsScreen2 : MonoBehaviour
{

    /// <summary>
    /// Cached in Start; every coroutine writes its sprite and its enabled flag.
    /// </summary>
    Image expressionImage;

    float delay;

    /// <summary>
    /// Sprite path is this string, then Constants.CHAR_NO, then smileFaceLoacation2, then the frame
    /// number 1 to 6.
    /// </summary>
    public string smileFaceLoacation1;
    public string smileFaceLoacation2;

    /// <summary>
    /// Same layout as the smile path, used for the sad frames.
    /// </summary>
    public string sadFaceLoacation1;
    public string sadFaceLoacation2;

    // Use this for initialization
    void Start()
    {
        expressionImage = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            SmileExpression(1);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            SadExpression(1);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            StartCoroutine("SadExpressionStart1", 1);
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            StartCoroutine("SadExpressionStart2", 1);
        }

    }

    public void SmileExpression(float delay)
    {
        StartCoroutine("SmileExpressionStart", delay);
    }

    /// <summary>
    /// Timing: 0.01 s start, 6 frames at 0.08 s (0.48 s), the hold, 0.48 s back, then 0.4 s in
    /// HideImage; with delay 1 the face shows for about 2.37 s.
    /// </summary>
    IEnumerator SmileExpressionStart (float delay)
    {
        yield return new WaitForSeconds(0.01f);
        for (int i = 1; i <= 6; i++)
        {
            expressionImage.sprite = Resources.Load<Sprite>(smileFaceLoacation1 + Constants.CHAR_NO + smileFaceLoacation2 + i);
            // Re-enabled on every frame so the sequence shows even after HideImage turned the
            // Image off.
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

        yield return new WaitForSeconds(delay);
        // Counting down plays the expression back to frame 1.
        for (int i = 6; i >= 1; i--)
        {
            expressionImage.sprite = Resources.Load<Sprite>(smileFaceLoacation1 + Constants.CHAR_NO + smileFaceLoacation2 + i);
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

        // Frame 1 stays visible for HideImage's 0.4 s wait before the Image turns off.
        StartCoroutine("HideImage", expressionImage.gameObject);


    }

    public void SadExpression(float delay)
    {
        StartCoroutine("SadExpressionStart", delay);
    }

    IEnumerator SadExpressionStart(float delay)
    {
        yield return new WaitForSeconds(0.01f);
        for (int i = 1; i <= 6; i++)
        {
            expressionImage.sprite = Resources.Load<Sprite>(sadFaceLoacation1 + Constants.CHAR_NO + sadFaceLoacation2 + i);
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

        yield return new WaitForSeconds(delay);
        for (int i = 6; i >= 1; i--)
        {
            expressionImage.sprite = Resources.Load<Sprite>(sadFaceLoacation1 + Constants.CHAR_NO + sadFaceLoacation2 + i);
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

        StartCoroutine("HideImage", expressionImage.gameObject);
    }
    /// <summary>
    /// Turns off the Image on the given object; both callers pass this object.
    /// </summary>
    IEnumerator HideImage(GameObject image)
    {
        yield return new WaitForSeconds(0.4f);
        image.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Forward half only, with no hide, so frame 6 stays on screen.
    /// </summary>
    IEnumerator SadExpressionStart1()
    {
        yield return new WaitForSeconds(0.01f);
        for (int i = 1; i <= 6; i++)
        {
            expressionImage.sprite = Resources.Load<Sprite>(sadFaceLoacation1 + Constants.CHAR_NO + sadFaceLoacation2 + i);
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

    }

    /// <summary>
    /// Backward half only, ending with frame 1 visible.
    /// </summary>
    IEnumerator SadExpressionStart2()
    {
        yield return new WaitForSeconds(0.01f);

        for (int i = 6; i >= 1; i--)
        {
            expressionImage.sprite = Resources.Load<Sprite>(sadFaceLoacation1 + Constants.CHAR_NO + sadFaceLoacation2 + i);
            expressionImage.enabled = true;
            yield return new WaitForSeconds(0.08f);
        }

    }

}

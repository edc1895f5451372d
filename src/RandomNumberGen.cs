/*
 * Lays out three bar items with random sprites in random horizontal slots. Start caches the Image
 * components and InsertValues fills the pools of sprite indexes and x positions. ShowItems then
 * draws from those pools through TemplateClass, loads each sprite from Resources and renames each
 * bar after its sprite index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RandomNumberGen : MonoBehaviour
{
    public GameObject barObj1, barObj2, barObj3;
    Image barObjImage1, barObjImage2, barObjImage3;
    public string imageLocation;

    List<int> barObjList = new List<int>();
    List<float> postionList = new List<float>();

    public int randomNo1, randomNo2, randomNo3;
    public float randomPos1, randomPos2, randomPos3;

    /// <summary>
    /// The three x slots for bar items: left, centre and right.
    /// </summary>
    float[] positionArray = { -148.8f, 0f, 152.2f };

    TemplateClass _TemplateClass;

    // Use this for initialization
    void Start()
    {
        _TemplateClass = new TemplateClass();
        barObjImage1 = barObj1.GetComponent<Image>();
        barObjImage2 = barObj2.GetComponent<Image>();
        barObjImage3 = barObj3.GetComponent<Image>();
        InsertValues();
        ShowItems();

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.C))
        {
        }

        if (Input.GetKey(KeyCode.G))
        {
        }
    }

    /// <summary>
    /// Appends to the lists without clearing them, so each call adds another 0 to 5 and another
    /// copy of the three slots.
    /// </summary>
    public void InsertValues()
    {
        for (int i = 0; i < 6; i++)
        {
            barObjList.Add(i);
        }

        for (int i = 0; i < 3; i++)
        {
            postionList.Add(positionArray[i]);
        }
    }

    public void ShowItems()
    {
        randomNo1 = _TemplateClass.PickRandomValue(barObjList);
        randomNo2 = _TemplateClass.PickRandomValue(barObjList);
        randomNo3 = _TemplateClass.PickRandomValue(barObjList);

        // This overrides the random pick, so the third bar always loads sprite 6 and is named
        // barItem-6.
        randomNo3 = 6;

        randomPos1 = _TemplateClass.PickRandomValue(postionList);
        randomPos2 = _TemplateClass.PickRandomValue(postionList);
        randomPos3 = _TemplateClass.PickRandomValue(postionList);

        // The path is imageLocation plus the index; for example, "Bars/" and 4 give "Bars/4".
        // Resources.Load returns null when no sprite is at that path.
        barObjImage1.sprite = Resources.Load<Sprite>(imageLocation + randomNo1);
        barObj1.transform.localPosition = new Vector2(randomPos1, 0f);

        barObjImage2.sprite = Resources.Load<Sprite>(imageLocation + randomNo2);
        barObj2.transform.localPosition = new Vector2(randomPos2, 0f);

        barObjImage3.sprite = Resources.Load<Sprite>(imageLocation + randomNo3);
        barObj3.transform.localPosition = new Vector2(randomPos3, 0f);

        barObj1.name = "barItem-" + randomNo1;
        barObj2.name = "barItem-" + randomNo2;
        barObj3.name = "barItem-" + randomNo3;
    }

    public void Reload()
    {
        // Reloads the current scene by index, which recreates this component, and its Start fills
        // the lists again.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Application.loadedLevel);

    }
}

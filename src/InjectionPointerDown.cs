/*
 * Runs one injection when it is pressed while isCollide is set: a sound plays, the handle tweens
 * down, and at most one of two dirt objects shrinks to zero with its finishing particles. The
 * injection then goes back onto the tray. ChangeImages either rearms the tray for another use or,
 * once InjectionCollisionScript.count reaches 2, untags it, clears the shared done flags and
 * enables the next tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InjectionPointerDown : MonoBehaviour
{
    public bool isCollide;
    public bool isCollide1;
    public bool isCollide2;

    public GameObject TrayInjectionGO;
    public GameObject movingInjectioGO;
    public GameObject handle;
    public GameObject dirt1;
    public GameObject dirt2;
    private ToolLockCount _ToolLockCount;
    private SoundController _SoundController;

    private ParticlesManager _ParticlesManager;

    void Start()
    {
        _ParticlesManager = FindObjectOfType<ParticlesManager>();
        _SoundController = FindObjectOfType<SoundController>();
        _ToolLockCount = FindObjectOfType<ToolLockCount>();
    }

    void Update()
    {

    }

    public void PointerDown()
    {
        if (isCollide)
        {
            isCollide = false;
            _SoundController.InjectionSound();

            iTween.MoveTo(handle.gameObject, iTween.Hash("position", new Vector3(0.0f, -68.0f, 0.0f), "time", 0.5, "islocal", true, "easetype", iTween.EaseType.linear));
            // Because of the else-if, one press clears only one dirt object, and dirt1 is checked
            // first.
            if (isCollide1)
            {
                isCollide1 = false;
                _ParticlesManager.FinishParticlesPlay(dirt1.transform.parent.gameObject, 0);

                iTween.ScaleTo(dirt1.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.linear));
            }
            else if (isCollide2)
            {
                isCollide2 = false;
                _ParticlesManager.FinishParticlesPlay(dirt2.transform.parent.gameObject, 0);

                iTween.ScaleTo(dirt2.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.linear));
            }

            StartCoroutine(InjectionMoveBack());
        }
    }

    IEnumerator InjectionMoveBack()
    {
        // Waiting 0.51 seconds lets the 0.5-second handle tween finish before the injection is
        // returned.
        yield return new WaitForSeconds(0.51f);
        // Reparenting first makes movingInjectioGO travel with the tray tween below.
        movingInjectioGO.transform.parent = TrayInjectionGO.transform;

        iTween.MoveTo(TrayInjectionGO.gameObject, iTween.Hash("position", new Vector3(-8.0f, 0.0f, 0.0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(movingInjectioGO.gameObject, iTween.Hash("z", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        // The 0.21-second delay waits out the 0.2-second move and rotate tweens.
        Invoke("ChangeImages", 0.21f);
    }

    public void ChangeImages()
    {



        movingInjectioGO.SetActive(false);
        TrayInjectionGO.GetComponent<Image>().enabled = true;
        movingInjectioGO.transform.localPosition = new Vector3(5.0f, 39.0f, 0.0f);

        // Below two, the handle goes back to local y -33 and the tag lets the tray be used again.
        if (InjectionCollisionScript.count < 2)
        {
            handle.transform.localPosition = new Vector3(0.0f, -33.0f, 0.0f);
            TrayInjectionGO.tag = "TrayInjectionTag";
        }
        else
        {
            TrayInjectionGO.tag = "Untagged";
            InjectionCollisionScript.count = 0;
            _ToolLockCount.NextToolEnable();

            InjectionCollisionScript.isInjectionDone1 = false;
            InjectionCollisionScript.isInjectionDone2 = false;
        }
    }
}

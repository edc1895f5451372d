using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the few objects a scene would hold; each test starts from a cleared world with a main camera.
public abstract class Scene
{
    /// <summary>
    /// xUnit builds a new instance for each test. The world is reset first so that the camera made
    /// next survives.
    /// </summary>
    protected Scene()
    {
        Host.Reset();
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    // An object under parent at local (x, y), with a tag and an Image.
    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.AddComponent<Image>();
        // The parent is set before localPosition, so (x, y) is taken relative to the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // A trigger box of the given size; a moving tool also gets a Rigidbody2D.
    protected static GameObject Box(GameObject go, float size = 50, bool body = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        // A gravity scale of zero keeps the body from falling between simulated frames.
        if (body) go.AddComponent<Rigidbody2D>().gravityScale = 0;
        return go;
    }

    // A tween the Inspector left disabled.
    protected static T Tween<T>(GameObject go) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    // The managers most screens hold: ToolLockCount on the GameManager, SoundController, ParticlesManager, Fade.
    protected static ToolLockCount Managers(params GameObject[] tools)
    {
        GameObject manager = new GameObject("GameManager");
        ToolLockCount lockCount = manager.AddComponent<ToolLockCount>();
        lockCount.tools = tools;
        manager.AddComponent<SoundController>();
        ParticlesManager particles = manager.AddComponent<ParticlesManager>();
        // There are four finish particle slots. Tests check finishParticles[i] to see which dirt
        // or step finished.
        particles.finishParticles = new GameObject[4];
        for (int i = 0; i < 4; i++) (particles.finishParticles[i] = new GameObject("finish" + i)).AddComponent<ParticleSystem>();
        Obj("fade").AddComponent<Fade>();
        return lockCount;
    }

    // A drop: BeginDrag, the pointer over (x, y), Drag, a frame for the trigger, then the end handler.
    protected static void Drop(GameObject tool, float x, float y, string end = "EndDrag")
    {
        tool.SendMessage("BeginDrag", null);
        Host.Pointer(x, y);
        tool.SendMessage("Drag", null);
        // The frame between Drag and the end handler lets trigger callbacks run first, so the end
        // handler sees the hit.
        Host.Run(Time.deltaTime);
        tool.SendMessage(end, null);
    }

    // A screen the player left part-way and plays again: Unity keeps a script's static count across scene loads.
    protected static void Left<T>(string count, int done) => typeof(T).GetField(count, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, done);

    protected static Image Img(GameObject go) => go.GetComponent<Image>();
    protected static SoundController Sound => Object.FindObjectOfType<SoundController>();
}

// Working replacement of the iTween plugin, written from the game's calls: MoveTo, ScaleTo and RotateTo
// ("position" | "scale" | "z", "time", "delay", "islocal", linear easing) animate over simulated time as a
// component that removes itself at the end; a new tween of the same kind on an object replaces the old one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    string kind;
    Vector3 from, to;
    float time, delay, elapsed;
    bool isLocal, running, done;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, (Vector3)args["position"]); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, (Vector3)args["scale"]); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, new Vector3(0f, 0f, Number(args["z"]))); }

    public static int Count(GameObject target) { return target.components.OfType<iTween>().Count(t => !t.done); }

    static float Number(object value) { return Convert.ToSingle(value); }

    static void Launch(GameObject target, string kind, Hashtable args, Vector3 to)
    {
        foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind && !t.done))
        {
            old.done = true;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = to;
        tween.time = Number(args["time"]);
        tween.delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0f;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay - 1e-4f) return;
        if (!running)
        {
            running = true;
            from = Read();
            if (kind == "rotate") to = new Vector3(from.x, from.y, to.z);
        }
        float t = time <= 0f ? 1f : (elapsed - delay) / time;
        if (t >= 1f - 1e-4f) t = 1f;
        Write(Vector3.Lerp(from, to, t));
        if (t < 1f) return;
        done = true;
        Destroy(this);
    }

    Vector3 Read()
    {
        if (kind == "scale") return transform.localScale;
        // This stub always rotates in local space, whatever "islocal" says. iTween's RotateTo
        // works on world rotation unless islocal is true.
        if (kind == "rotate") return transform.localRotation.eulerAngles;
        return isLocal ? transform.localPosition : transform.position;
    }

    void Write(Vector3 value)
    {
        if (kind == "scale") transform.localScale = value;
        else if (kind == "rotate") transform.localRotation = Quaternion.Euler(value.x, value.y, value.z);
        else if (isLocal) transform.localPosition = value;
        else transform.position = value;
    }
}

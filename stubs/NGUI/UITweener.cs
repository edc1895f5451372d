// Working replacement of NGUI's tweens, written from the game's calls: UITweener plays forward from where it
// stands when enabled, back with PlayReverse, Once | Loop | PingPong; a Once tween disables itself at its end
// and calls its AddOnFinished callbacks. TweenPosition, TweenScale and TweenRotation tween from -> to.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    float factor;
    int direction = 1;
    readonly List<Action> onFinished = new List<Action>();

    internal override void OnEnabled() { direction = 1; }

    public void PlayReverse()
    {
        enabled = true;
        direction = -1;
    }

    public void AddOnFinished(Action callback) { onFinished.Add(callback); }

    protected abstract void Apply(float t);

    void Update()
    {
        factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        if (style == Style.Once && (factor >= 1f - 1e-4f || factor <= 1e-4f))
        {
            factor = direction > 0 ? 1f : 0f;
            Apply(factor);
            enabled = false;
            foreach (Action callback in onFinished.ToArray()) callback();
            return;
        }
        Apply(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t)
    {
        Vector3 angles = Vector3.Lerp(from, to, t);
        transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
    }
}

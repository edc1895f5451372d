// Stand-in for the Unity engine's built-in components that the game's scripts use: 2D physics, UI, animator,
// particles and audio. They keep their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
    }

    public class Collision2D { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        // The alpha the last CrossFadeAlpha fades to.
        public float crossFadeAlpha = 1f;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
        /// <summary>
        /// This stub only records the target alpha and ignores duration and ignoreTimeScale.
        /// Unity's CrossFadeAlpha instead fades the graphic's alpha over the given duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

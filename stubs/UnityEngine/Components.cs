// Stand-in for the Unity engine: the components and assets that the scripts use, kept plain. Their
// lengths (clip length, animator state length) are set by the host, as a scene's assets would.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        float normalizedTime;

        public float speed { get; set; } = 1;
        /// <summary>Seconds that the current state's clip lasts at speed 1.</summary>
        public float stateLength { get; set; } = 1;

        /// <summary>There is no state machine here: parameters change nothing.</summary>
        public void SetBool(string name, bool value)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = normalizedTime };

        internal void Advance(float deltaTime) => normalizedTime += deltaTime * speed / stateLength;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, float> fadingUntil = new Dictionary<string, float>();
        string playing;

        /// <summary>Plays the animation; the one it replaces fades out over 0.3 s, as Unity's default.</summary>
        public void CrossFade(string animation)
        {
            if (playing != null && playing != animation)
            {
                fadingUntil[playing] = Time.time + 0.3f;
            }
            playing = animation;
        }

        public bool IsPlaying(string name) =>
            name == playing || (fadingUntil.TryGetValue(name, out var until) && Time.time < until);
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;

        public AudioClip clip
        {
            get => current;
            set
            {
                current = value;
                time = 0;
                isPlaying = false;
            }
        }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        internal void Advance(float deltaTime)
        {
            if (isPlaying && (time += deltaTime) >= clip.length)
            {
                isPlaying = false;
                time = 0;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip { get; set; }
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only named in a using: a namespace of a referenced assembly needs one type.</summary>
    internal static class Namespace
    {
    }
}

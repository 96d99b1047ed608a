// Stand-in for Unity's sound, video, animation and 2D rendering components. Nothing is heard or
// drawn: the state the project reads back is kept (clip, time, isPlaying, sprite, color, intensity),
// and audio/video time runs with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { if (clip != null) isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; time = 0f; }

        internal override void FrameTick(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (time >= clip.length)
            {
                time = 0f;
                isPlaying = loop;
            }
        }
    }

    public class AudioListener : Behaviour { }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] clips = new AnimationClip[0];
        public AnimationClip[] animationClips { get { return clips; } }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            if (controller != null) clips = controller.animationClips;
        }
        public AnimationClip this[string name]
        {
            get { return overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { overrides[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
        public int fullPathHash { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>HOST-SIDE: the state or trigger last asked for.</summary>
        public string currentState { get; private set; }
        /// <summary>HOST-SIDE: the normalized time the state was last played from.</summary>
        public float normalizedTime { get; private set; }
        private int stateHash = "".GetHashCode();

        /// <summary>
        /// Hashes come from string.GetHashCode, not Animator.StringToHash, so they match only other
        /// hashes made the same way in this process.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { currentState = stateName; Play(stateName.GetHashCode(), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { stateHash = stateNameHash; this.normalizedTime = normalizedTime; }
        public void SetTrigger(string name) { currentState = name; stateHash = name.GetHashCode(); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = null;
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                    if (clip == null || c.name == currentState) clip = c;
            return new AnimatorStateInfo { length = clip != null ? clip.length : 0f, fullPathHash = stateHash };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and returns true, whereas Unity returns false for a parameter the mixer
        /// does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        /// <summary>HOST-SIDE: reads back a value set by SetFloat.</summary>
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length = 1.0;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public bool playOnAwake = true;
        public double time;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        private void OnEnable() { if (playOnAwake) Play(); }

        /// <summary>
        /// There is no looping option here: reaching the clip length always stops playback before
        /// the event fires.
        /// </summary>
        internal override void FrameTick(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (time >= clip.length)
            {
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : Object { }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }
}

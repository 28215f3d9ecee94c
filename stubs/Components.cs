// Stand-in for Unity's built-in components and assets (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement), each keeping the state that the scripts set and read.
// Art and sound are blank: a clip, a texture or a renderer holds nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Texture2D : Object { }
    public class GUISkin : Object { }
    public class Rigidbody : Component { }
    public class MeshRenderer : Behaviour { }
    public class TrailRenderer : Component { }

    /// <summary>The legacy emitter: emits while emit is set.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>The clips played with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    /// <summary>Nothing is animated here: the parameters go nowhere.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    /// <summary>Alive from Play for its duration, or until Stop.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool playOnAwake = true;
        double end = -1;

        void Awake() { if (playOnAwake) Play(); }
        public void Play() => end = Engine.now + duration;
        public void Stop() => end = Engine.now;
        public bool IsAlive() => Engine.now < end;
    }

    /// <summary>A perspective camera looking along its forward, of the given pixel size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, pixelWidth = 800, pixelHeight = 600;

        public static Camera main => Engine.Components().OfType<Camera>().FirstOrDefault(c => c.Live);

        /// <summary>The point under that screen pixel at depth z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float perPixel = 2 * p.z * MathF.Tan(fieldOfView * MathF.PI / 360) / pixelHeight;
            return transform.position + transform.rotation * new Vector3((p.x - pixelWidth / 2) * perPixel, (p.y - pixelHeight / 2) * perPixel, p.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of this frame the scene's objects go and that build index's scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}

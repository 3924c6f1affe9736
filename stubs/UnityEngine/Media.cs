// Stand-in for the Unity engine: cameras, sprites, animators, sounds, screen, time and input. Nothing
// is drawn or played; each keeps what the scripts set so that it can be read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main =>
            Host.Found().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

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

    public class Animator : Behaviour
    {
        public float speed = 1;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        internal override void AfterClone() => bools = new Dictionary<string, bool>(bools);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>The engine reads the clip's length to time the sound, so a null clip throws.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            if (clip is null) throw new System.NullReferenceException("PlayClipAtPoint was given no clip");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Does nothing, unlike Unity, where it changes the screen resolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class Time
    {
        /// <summary>
        /// Counts a fixed 0.02 s for each frame Host has run, unlike Unity, where time and
        /// deltaTime follow real frame times.
        /// </summary>
        public static float time => (float)(Host.frame * 0.02);
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => deltaTime;
    }

    public enum KeyCode { Space, X, Z, Alpha1, Alpha4, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int f) && f == Host.frame;
        static int Key(KeyCode k) => held.ContainsKey(k) ? 1 : 0;

        public static float GetAxisRaw(string axis) =>
            axis == "Horizontal" ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow)
            : axis == "Vertical" ? Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow) : 0;

        /// <summary>
        /// Gives the raw -1, 0 or 1 with no smoothing, unlike Unity's GetAxis, which eases toward
        /// the key state.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
    }
}

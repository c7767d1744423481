// Stand-in for the Unity engine: time, input, camera, rendering, sound and 2D physics components.
// Nothing is drawn or heard; each part holds the values that src/ sets and reads.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        internal static float deltaTime { get; set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Escape
    }

    // Buttons, axes and keys are set by the host.
    public static class Input
    {
        internal static HashSet<string> buttons = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        /// <summary>
        /// An axis name that is not set gives 0 here, whereas Unity throws for an axis missing from
        /// the input settings; GetAxisRaw returns the same value, without the smoothing Unity
        /// applies to GetAxis.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed height, whereas Unity reports the height of the actual screen or window.
        /// </summary>
        public static int height => 1080;
    }

    public static class Application
    {
        internal static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Viewport (0,0) is the bottom left of the view and (1,1) the top right; z is the distance in front.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2f * orthographicSize * aspect, centre.y + (position.y - 0.5f) * 2f * orthographicSize, centre.z + position.z);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 centre = transform.position;
            return System.Math.Abs(point.x - centre.x) <= orthographicSize * aspect && System.Math.Abs(point.y - centre.y) <= orthographicSize;
        }
    }

    public class Renderer : Behaviour
    {
        public bool isVisible { get; internal set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers { get; } = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        Color startColor;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get => system.startColor;
                set => system.startColor = value;
            }
        }
    }

    public class Rigidbody2D : Component
    {
    }

    // Every collider is a circle.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public Vector3 offset;
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector3 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

// Stand-in for the engine's static services: Time, Input (keys and touches), Debug, Application,
// Screen, SystemLanguage, KeyCode and the rendering objects the game touches (Camera, Renderer,
// SpriteRenderer, Sprite, Texture, Material, TextMesh), and the social platform's local user.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float _time, _unscaledTime, _fixedTime, _deltaTime;
        internal static bool _inFixed;
        static float _timeScale = 1;
        public static int frameCount { get; private set; }
        public static float timeScale { get => _timeScale; set => _timeScale = Math.Max(0, value); }
        public static float time => _inFixed ? _fixedTime : _time;
        public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;
        /// <summary>
        /// Each frame lasts exactly Engine.FrameTime here, whereas the engine's frame time varies
        /// with how long each real frame took.
        /// </summary>
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float unscaledTime => _unscaledTime;
        /// <summary>
        /// This is the same as unscaledTime, advancing only per simulated frame, whereas the
        /// engine's value is wall-clock time that also advances between and during frames.
        /// </summary>
        public static float realtimeSinceStartup => _unscaledTime;
        /// <summary>
        /// It starts at one frame's length, so fixed and frame steps are the same size unless
        /// changed, unlike the engine's default of 0.02 seconds.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float fixedTime => _fixedTime;
        internal static void BeginFrame()
        {
            frameCount++;
            _deltaTime = Engine.FrameTime * _timeScale;
            _time += _deltaTime;
            _unscaledTime += Engine.FrameTime;
        }
        internal static void Reset() { _time = _unscaledTime = _fixedTime = _deltaTime = 0; _timeScale = 1; frameCount = 0; _inFixed = false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _pendingDown = new HashSet<KeyCode>(), _pendingUp = new HashSet<KeyCode>();
        /// <summary>Stand-in only: the touches the device reports (none on a desktop).</summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKey(KeyCode k) => _held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => _down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => _up.Contains(k);
        internal static void Press(KeyCode k) { if (_held.Add(k)) _pendingDown.Add(k); }
        internal static void Release(KeyCode k) { if (_held.Remove(k)) _pendingUp.Add(k); }
        internal static void BeginFrame()
        {
            _down.UnionWith(_pendingDown); _up.UnionWith(_pendingUp);
            _pendingDown.Clear(); _pendingUp.Clear();
        }
        internal static void EndFrame() { _down.Clear(); _up.Clear(); }
        internal static void Reset() { _held.Clear(); _down.Clear(); _up.Clear(); _pendingDown.Clear(); _pendingUp.Clear(); touches = new Touch[0]; }
    }

    public interface ILogger { bool logEnabled { get; set; } }
    class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    /// <summary>Writes to standard error while Debug.logger.logEnabled is true.</summary>
    public static class Debug
    {
        public static ILogger logger { get; } = new Logger();
        static void Write(string kind, object msg) { if (logger.logEnabled) Console.Error.WriteLine(kind + msg); }
        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("warning: ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("warning: ", string.Format(format, args));
        public static void LogError(object message) => Write("error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("error: ", string.Format(format, args));
        public static void LogException(Exception e) => Write("exception: ", e);
    }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 43 }
    public enum RuntimePlatform { LinuxPlayer = 13 }

    public static class Application
    {
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// A fixed string, whereas the engine returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Stand-in: English unless a test sets another language.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void Quit() { Engine._quit = true; }
        /// <summary>
        /// Nothing is written, unlike the engine, which saves a PNG of the screen to the given
        /// file.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, whereas the engine reports the real window or display
        /// resolution.
        /// </summary>
        public static int width => 1136;
        public static int height => 640;
    }

    public class Texture : Object { public virtual int width => 0; public virtual int height => 0; }
    public class Texture2D : Texture
    {
        readonly int _w, _h;
        public Texture2D(int width, int height) { _w = width; _h = height; }
        public override int width => _w;
        public override int height => _h;
    }

    /// <summary>Blank placeholder art: a named sprite with no pixels.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        /// <summary>Stand-in only: a blank sprite with a name.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name };
    }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
        public Material(string name = "Default") { this.name = name; }
        public Material(Material source) { name = source.name; renderQueue = source.renderQueue; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_SharedMaterial;
        [SerializeField] int m_SortingOrder;
        Material _instance;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial { get => m_SharedMaterial ??= new Material(); set { m_SharedMaterial = value; _instance = null; } }
        /// <summary>The first read makes the renderer's own copy of its shared material.</summary>
        public Material material
        {
            get => _instance ??= (m_SharedMaterial = new Material(sharedMaterial));
            set { m_SharedMaterial = value; _instance = value; }
        }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);
        public static CameraCallback onPostRender;
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.FindAll<Camera>()) if (c.CompareTag("MainCamera") && c.enabled) return c;
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
}
namespace UnityEngine.SocialPlatforms.GameCenter { internal class GameCenterPlatform { } }
namespace UnityEngine
{
    /// <summary>Game Center's local user is never signed in here.</summary>
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser { public bool authenticated => false; }
        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
    }
}

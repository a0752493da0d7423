// Stand-in for the engine's runtime (not an engine API): scenes and their builders, the object
// registry, script messages by reflection, the frame loop (time, fixed steps, coroutines, Invoke,
// destroys), and the typed-command player that prints the screen. Headless and deterministic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> _sceneRoots = new List<GameObject>();
        internal static readonly List<GameObject> _keptRoots = new List<GameObject>();
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> _invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();
        static int _hold;
        static float _fixedAcc;
        internal static AsyncOperation _pendingLoad;
        internal static string _sceneName = "";
        internal static bool _quit;
        internal static string _pendingGuiClick;
        public static TextWriter Out = Console.Out;

        /// <summary>Subsystems (physics, animators, tweens, audio, SDKs) reset here between tests.</summary>
        public static event Action OnReset;

        // ---------- registry ----------
        public static void RegisterScene(string name, Action builder) => _builders[name] = builder;
        internal static IDisposable Hold() { _hold++; return new Releaser(); }
        class Releaser : IDisposable { public void Dispose() => _hold--; }
        internal static bool Holding => _hold > 0;

        internal static void Register(GameObject go) { if (!go._isAsset && go._transform._parent == null) _sceneRoots.Add(go); }
        internal static void MoveToDontDestroy(GameObject root)
        {
            if (_sceneRoots.Remove(root) && !_keptRoots.Contains(root)) _keptRoots.Add(root);
        }
        internal static void Reparent(Transform t, Transform p)
        {
            if (t._parent != null) t._parent._children.Remove(t);
            else { _sceneRoots.Remove(t.gameObject); _keptRoots.Remove(t.gameObject); }
            t._parent = p;
            if (p != null) p._children.Add(t);
            else if (!t.gameObject._isAsset) _sceneRoots.Add(t.gameObject);
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var c in go._transform._children.ToArray())
                foreach (var g in Walk(c.gameObject)) yield return g;
        }
        /// <summary>Every live object in the loaded scene and the kept roots, in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllObjects(bool includeInactive = false) =>
            _sceneRoots.Concat(_keptRoots).ToArray().SelectMany(Walk)
                .Where(g => !g._destroyed && (includeInactive || g.activeInHierarchy));
        public static List<T> FindAll<T>(bool includeInactive = false) => FindAll(typeof(T), includeInactive).Cast<T>().ToList();
        internal static IEnumerable<object> FindAll(Type t, bool includeInactive) =>
            AllObjects(includeInactive).SelectMany(g => g._components).Where(c => !c._destroyed && t.IsInstanceOfType(c));

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) break;
            }
            return _methods[(type, name)] = m;
        }
        internal static object Call(Component c, string name, params object[] args)
        {
            if (c._destroyed) return null;
            var m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); if (ThrowErrors) throw e.InnerException; return null; }
        }
        /// <summary>Tests set this so that an exception in a script fails the test.</summary>
        public static bool ThrowErrors;

        /// <summary>Sends a message to every script on the object (used by physics for contacts).</summary>
        public static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && mb._awoken) Call(mb, name, arg);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!Holding && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
        }
        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c._destroyed) return;
            if (!b._awoken)
            {
                b._awoken = true;
                if (b is MonoBehaviour mb) { _behaviours.Add(mb); Call(mb, "Awake"); }
            }
            if (b.enabled && !b._enabledState && b.gameObject.activeInHierarchy && !b._destroyed)
            {
                b._enabledState = true;
                if (b is MonoBehaviour mb2) Call(mb2, "OnEnable");
            }
        }
        static void Sleep(Component c)
        {
            if (c is Behaviour b && b._enabledState)
            {
                b._enabledState = false;
                if (b is MonoBehaviour mb) Call(mb, "OnDisable");
            }
        }
        internal static void ActiveChanged(GameObject go, bool now)
        {
            if (Holding || go.isAsset) return;
            foreach (var g in Walk(go).ToList())
            {
                if (g != go && !g._active) continue;
                if (now && !g.activeInHierarchy) continue;
                foreach (var c in g._components.ToArray())
                {
                    if (now) Wake(c);
                    else { Sleep(c); if (c is MonoBehaviour mb) StopCoroutines(mb); }
                }
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b._awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }
        /// <summary>Runs a builder with messages held, then wakes what it made, in hierarchy order.</summary>
        public static void Build(Action builder)
        {
            using (Hold()) builder();
            foreach (var root in _sceneRoots.ToArray()) if (root.activeInHierarchy) ActiveChanged(root, true);
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float delay) => _destroys.Add((obj, delay <= 0 ? -1 : Time.time + delay));
        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Walk(go).Reverse().ToList()) foreach (var c in g._components.ToArray()) DestroyComponent(c);
                foreach (var g in Walk(go).ToList()) g._destroyed = true;
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
                _sceneRoots.Remove(go); _keptRoots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.gameObject._components.Remove(c); }
            else obj._destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            Sleep(c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb._awoken) Call(mb, "OnDestroy");
                _behaviours.Remove(mb);
            }
            c._destroyed = true;
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            // Starting a coroutine on an inactive object silently gives an already finished
            // coroutine here, unlike Unity, which logs an error that the coroutine could not be
            // started.
            if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            _coroutines.Add(co);
            co.Step(Phase.Now);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in _coroutines.Where(c => c.owner == owner).ToList()) c.Stop();
        }
        internal static void Invoke(MonoBehaviour owner, string method, float time) => _invokes.Add((owner, method, Time.time + time));
        internal static void CancelInvoke(MonoBehaviour owner) => _invokes.RemoveAll(i => i.owner == owner);
        internal enum Phase { Now, Update, EndOfFrame }
        static void RunCoroutines(Phase phase)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner._destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
                co.Step(phase);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        // ---------- scenes and the frame loop ----------
        internal static void LoadScene(string name)
        {
            // An unregistered name throws here, from inside the Frame that handles the pending
            // load, unlike Unity, which logs an error that the scene is not in the build settings
            // and goes on running.
            if (!_builders.ContainsKey(name)) throw new ArgumentException($"Scene '{name}' is not registered");
            foreach (var root in _sceneRoots.ToArray()) DestroyNow(root);
            _sceneRoots.Clear();
            _sceneName = name;
            Build(_builders[name]);
        }

        /// <summary>Runs one frame of 0.02 s unscaled time.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            if (_pendingLoad != null && _pendingLoad.allowSceneActivation)
            {
                var op = _pendingLoad; _pendingLoad = null;
                LoadScene(op._scene);
                op.Complete();
            }
            RunStarts();
            _fixedAcc += Time.deltaTime;
            while (_fixedAcc >= Time.fixedDeltaTime - 1e-5f)
            {
                _fixedAcc -= Time.fixedDeltaTime;
                Time._fixedTime += Time.fixedDeltaTime;
                Time._inFixed = true;
                foreach (var b in Live()) Call(b, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time._inFixed = false;
            }
            foreach (var b in Live()) Call(b, "Update");
            RunCoroutines(Phase.Update);
            foreach (var inv in _invokes.Where(i => Time.time >= i.time - 1e-5f).ToList())
            {
                _invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            Animator.UpdateAll(Time.deltaTime, Time.unscaledDeltaTime);
            DG.Tweening.DOTween.UpdateAll(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var b in Live()) Call(b, "LateUpdate");
            // OnGUI is called once per frame here, unlike Unity, which calls it several times a
            // frame, once for each GUI event such as layout and repaint.
            foreach (var b in Live()) Call(b, "OnGUI");
            _pendingGuiClick = null;
            foreach (var cam in FindAll<Camera>()) Camera.onPostRender?.Invoke(cam);
            RunCoroutines(Phase.EndOfFrame);
            // Scheduled destroys run after onPostRender and the end-of-frame coroutines, so these
            // still see objects destroyed this frame, unlike Unity, which finishes destruction
            // before rendering.
            foreach (var d in _destroys.Where(d => d.time < 0 || Time.time >= d.time - 1e-5f).ToList())
            {
                _destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live() => _behaviours.Where(b => b._started && b.isActiveAndEnabled).ToList();
        static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var todo = _behaviours.Where(b => !b._started && b.isActiveAndEnabled).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                {
                    if (b._started || !b.isActiveAndEnabled) continue;
                    b._started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            }
        }

        public static void Frames(int n) { for (int i = 0; i < n && !_quit; i++) Frame(); }
        public static void Wait(float seconds) => Frames((int)Math.Round(seconds / FrameTime));
        public static bool QuitRequested => _quit;
        public static string SceneName => _sceneName;

        /// <summary>Clears every object, scene, timer and subsystem (between tests).</summary>
        public static void Reset()
        {
            foreach (var root in _sceneRoots.Concat(_keptRoots).ToArray()) DestroyNow(root);
            _sceneRoots.Clear(); _keptRoots.Clear(); _behaviours.Clear(); _coroutines.Clear();
            _invokes.Clear(); _destroys.Clear(); _pendingLoad = null; _sceneName = ""; _quit = false; _fixedAcc = 0;
            _pendingGuiClick = null;
            Time.Reset(); Input.Reset(); Random.Reset();
            OnReset?.Invoke();
        }

        // ---------- the player ----------
        public static void Press(KeyCode k) => Input.Press(k);
        public static void Release(KeyCode k) => Input.Release(k);
        public static void Tap(KeyCode k) { Input.Press(k); Frame(); Input.Release(k); }

        /// <summary>Clicks the topmost (last in hierarchy order) active, interactable Button or Toggle named
        /// name, or Parent/name, or else an IMGUI button with that label.</summary>
        public static bool Click(string name)
        {
            var sel = FindAll<UI.Selectable>().LastOrDefault(s => (s is UI.Button || s is UI.Toggle) && s.IsInteractable() && Named(s.transform, name));
            if (sel != null) { sel.Click(); return true; }
            _pendingGuiClick = name;
            GUI._clicked = false;
            Frame();
            return GUI._clicked;
        }
        static bool Named(Transform t, string path)
        {
            int slash = path.LastIndexOf('/');
            if (slash < 0) return t.name == path;
            return t.name == path.Substring(slash + 1) && t.parent != null && Named(t.parent, path.Substring(0, slash));
        }

        public static string Screen()
        {
            var lines = new List<(Component c, string text)>();
            foreach (var go in AllObjects())
                foreach (var c in go._components)
                {
                    if (c._destroyed || (c is Behaviour b && !b.enabled) || (c is Renderer r && !r.enabled)) continue;
                    if (c is UI.Text t) lines.Add((c, $": {t.text}"));
                    else if (c is UI.Toggle tg) lines.Add((c, $"] {(tg.isOn ? "on" : "off")}{(tg.interactable ? "" : " (disabled)")}"));
                    else if (c is UI.Button bt) lines.Add((c, $"]{(bt.interactable ? "" : " (disabled)")}"));
                    else if (c is SpriteRenderer && !(go._transform is RectTransform))
                        lines.Add((c, $" @ {go.transform.position.x:F2},{go.transform.position.y:F2}"));
                }
            var w = new StringWriter();
            w.WriteLine($"scene: {_sceneName}");
            w.WriteLine($"timeScale: {Time.timeScale}");
            foreach (var (c, text) in lines)
            {
                // A name shared by several lines is told apart by its parent's name.
                var name = lines.Count(l => l.c.name == c.name) > 1 && c.transform.parent != null ? c.transform.parent.name + "/" + c.name : c.name;
                w.WriteLine(text[0] == ']' ? $"[{name}{text}" : name + text);
            }
            return w.ToString();
        }

        /// <summary>Reads typed commands, one a line, until end of input, quit, or Application.Quit().</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Out = output;
            string line;
            while (!_quit && (line = input.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                string arg = parts.Length > 1 ? parts[1].Trim() : "";
                try
                {
                    switch (parts[0])
                    {
                        case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                        case "frames": Frames(int.Parse(arg)); break;
                        case "press": Press(Key(arg)); break;
                        case "release": Release(Key(arg)); break;
                        case "tap": Tap(Key(arg)); break;
                        case "click": if (!Click(arg)) output.WriteLine($"no button named {arg}"); break;
                        case "screen": output.Write(Screen()); break;
                        case "quit": _quit = true; break;
                        default: throw new FormatException();
                    }
                }
                catch (FormatException) { output.WriteLine("commands: wait SECONDS | frames N | press KEY | release KEY | tap KEY | click NAME | screen | quit"); }
                catch (ArgumentException e) { output.WriteLine(e.Message); }
                output.Flush();
            }
        }
        static KeyCode Key(string s) => Enum.TryParse<KeyCode>(s, true, out var k) ? k : throw new ArgumentException($"unknown key {s}");
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => _predicate();
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => !_predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _until;
        int _frame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; _stack.Push(routine); }
        internal void Stop() { done = true; _stack.Clear(); }

        bool Ready(Engine.Phase phase)
        {
            switch (_wait)
            {
                case null: return phase == Engine.Phase.Now || (phase == Engine.Phase.Update && Time.frameCount > _frame);
                case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
                case WaitForSeconds _: return phase == Engine.Phase.Update && Time.time >= _until - 1e-5f;
                case WaitForSecondsRealtime _: return phase == Engine.Phase.Update && Time.unscaledTime >= _until - 1e-5f;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction y: return phase == Engine.Phase.Update && !y.keepWaiting;
                default: return phase == Engine.Phase.Update && Time.frameCount > _frame;
            }
        }

        internal void Step(Engine.Phase phase)
        {
            if (done || (phase != Engine.Phase.Now && !Ready(phase))) return;
            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); if (Engine.ThrowErrors) throw; return; }
                if (done) return;
                if (!more) { _stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { _stack.Push(nested); continue; }
                _wait = y;
                _frame = Time.frameCount;
                if (y is WaitForSeconds ws) _until = Time.time + ws.seconds;
                if (y is WaitForSecondsRealtime wr) _until = Time.unscaledTime + wr.seconds;
                if (y is CustomYieldInstruction cy && !cy.keepWaiting) { continue; }
                return;
            }
            done = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine._pendingLoad = op;
            return op;
        }
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine._sceneName };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string _scene;
        internal AsyncOperation(string scene) { _scene = scene; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress jumps straight to 0.9 and then to 1 on completion, unlike Unity, where it
        /// climbs gradually while the scene loads.
        /// </summary>
        public float progress => isDone ? 1f : 0.9f;
        internal void Complete() { isDone = true; }
    }
}

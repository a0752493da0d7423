// Stand-in for the engine's animator (UnityEngine.Animator, RuntimeAnimatorController,
// StateMachineBehaviour, AnimatorStateInfo): controllers as lists of timed states with behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    internal sealed class AnimState
    {
        public string name, next, trigger;
        public float length;
        public StateMachineBehaviour[] behaviours;
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimState> _states = new List<AnimState>();
        public RuntimeAnimatorController(string name) { this.name = name; }
        /// <summary>Stand-in only: adds a state (the first is the default); next = state at its end, trigger = reaches it from any state.</summary>
        public RuntimeAnimatorController State(string name, float length, string next = null, string trigger = null, params StateMachineBehaviour[] behaviours)
        {
            _states.Add(new AnimState { name = name, length = length, next = next, trigger = trigger, behaviours = behaviours ?? new StateMachineBehaviour[0] });
            return this;
        }
        internal AnimState Find(string n) => _states.Find(s => s.name == n);
    }

    public struct AnimatorStateInfo
    {
        readonly string _name; readonly float _time, _length;
        internal AnimatorStateInfo(string name, float time, float length) { _name = name; _time = time; _length = length; }
        public bool IsName(string name) => _name != null && name == _name;
        public float normalizedTime => _length > 0 ? _time / _length : 1;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] AnimatorUpdateMode m_UpdateMode;
        AnimState _state, _entered;
        float _time;
        int _version;
        readonly Dictionary<AnimState, StateMachineBehaviour[]> _copies = new Dictionary<AnimState, StateMachineBehaviour[]>();
        readonly Dictionary<string, object> _params = new Dictionary<string, object>();

        public float speed { get; set; } = 1;
        public AnimatorUpdateMode updateMode { get => m_UpdateMode; set => m_UpdateMode = value; }
        public bool isInitialized => m_Controller != null;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            // Prefabs, inactive objects and scenes being built enter the default state at their first update.
            set { m_Controller = value; Switch(value != null && isActiveAndEnabled && !gameObject.isAsset && !Engine.Holding ? Default : null, 0); }
        }
        AnimState Default => m_Controller != null && m_Controller._states.Count > 0 ? m_Controller._states[0] : null;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        /// <summary>
        /// The layer argument is ignored and every state sits on one layer, whereas the engine
        /// looks the name up on the given layer, with -1 meaning the first layer that has it.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!EnsureEntered()) return;
            var s = m_Controller.Find(stateName);
            if (s == null) return;
            float t = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * s.length;
            if (s == _state) { if (!float.IsNegativeInfinity(normalizedTime)) _time = t; }
            else Switch(s, t);
        }
        public void SetTrigger(string name)
        {
            if (!EnsureEntered()) return;
            var s = m_Controller._states.Find(x => x.trigger == name);
            // The switch and its enter callbacks run inside this call, whereas the engine only
            // sets the trigger and transitions at its next update, keeping an unconsumed trigger
            // set.
            if (s != null) Switch(s, 0);
        }
        /// <summary>
        /// Parameters are only stored and no transition reads them, unlike the engine, where
        /// conditions on them drive transitions.
        /// </summary>
        public void SetBool(string name, bool value) => _params[name] = value;
        public void SetFloat(string name, float value) => _params[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(_state, _time);

        static AnimatorStateInfo Info(AnimState s, float t) => s == null ? default : new AnimatorStateInfo(s.name, t, s.length);

        /// <summary>Enters the default state if none is entered yet; false when there is no controller or it went away.</summary>
        bool EnsureEntered()
        {
            if (m_Controller == null) return false;
            if (_state == null) Switch(Default, 0);
            return this && m_Controller != null && _state != null;
        }

        /// <summary>Exit the entered state's behaviours, then enter the new one's; stops when a callback switches again or destroys this.</summary>
        void Switch(AnimState to, float time)
        {
            var from = _entered; float fromTime = _time;
            _state = to; _time = time; _entered = null;
            int v = ++_version;
            if (from != null)
                foreach (var b in Copies(from)) { Call(() => b.OnStateExit(this, Info(from, fromTime), 0)); if (v != _version || !this) return; }
            if (to == null) return;
            _entered = to;
            foreach (var b in Copies(to)) { Call(() => b.OnStateEnter(this, Info(to, _time), 0)); if (v != _version || !this) return; }
        }
        StateMachineBehaviour[] Copies(AnimState s)
        {
            if (!_copies.TryGetValue(s, out var c)) _copies[s] = c = Array.ConvertAll(s.behaviours, b => Instantiate(b));
            return c;
        }
        static void Call(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); if (Engine.ThrowErrors) throw; }
        }

        internal static void UpdateAll(float scaledDt, float unscaledDt)
        {
            foreach (var a in Engine.FindAll<Animator>())
            {
                if (!a.isActiveAndEnabled || !a.EnsureEntered()) continue;
                a._time += a.speed * (a.m_UpdateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDt : scaledDt);
                var s = a._state;
                // The move to next is instant, with no blend, whereas the engine's exit-time
                // transitions can blend over a duration.
                if (s.next != null && a._time >= s.length - 1e-4f && a.m_Controller.Find(s.next) is AnimState n) a.Switch(n, 0);
            }
        }
    }
}

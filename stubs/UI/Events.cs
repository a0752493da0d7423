// Stand-in for the engine's UI events (UnityEngine.Events: UnityAction, UnityEvent) and event system
// (UnityEngine.EventSystems: EventSystem, UIBehaviour, PointerEventData). Listeners are runtime-only.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke(T0 arg0) { foreach (var l in _listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }
    public class EventSystem : UIBehaviour { }
    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored and the object holds no pointer data, unlike the
        /// engine's PointerEventData, which keeps its event system and carries position, button and
        /// press fields.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }
}

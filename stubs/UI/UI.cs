// Stand-in for the engine's UI (UnityEngine.UI): selectables, buttons, toggles, texts and images.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual bool IsInteractable() => interactable;
        internal virtual void Click() { }
    }
    public class Button : Selectable { }
    public class Toggle : Selectable { public bool isOn { get; set; } }
    public class Text : MonoBehaviour { public string text { get; set; } }
}
namespace UnityEngine
{
    public static class GUI { internal static bool _clicked; }
}

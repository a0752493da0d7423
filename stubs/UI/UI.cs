// Stand-in for the engine's UI components (UnityEngine.UI): graphics, images, texts, selectables,
// buttons, toggles, scroll rects and sliders. Inspector state lives in serialized fields; listeners do not.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public void SetNativeSize()
        {
            if (m_Sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        [SerializeField] Transition m_Transition = Transition.ColorTint;
        [SerializeField] SpriteState m_SpriteState;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
        public Image image => m_TargetGraphic as Image;
        public Transition transition { get => m_Transition; set => m_Transition = value; }
        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
        public virtual bool IsInteractable() => m_Interactable;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        /// <summary>The player's click: pointer down, then up.</summary>
        internal virtual void Click() { var e = new PointerEventData(null); OnPointerDown(e); OnPointerUp(e); }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        internal override void Click() { base.Click(); if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public enum ToggleTransition { None, Fade }
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
        internal override void Click() { base.Click(); if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] float m_HorizontalNormalizedPosition;
        public float horizontalNormalizedPosition { get => m_HorizontalNormalizedPosition; set => m_HorizontalNormalizedPosition = Mathf.Clamp01(value); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float value
        {
            get => m_Value;
            // The value is stored exactly as given, unlike the engine's slider, which first clamps
            // it to minValue..maxValue (0..1 by default) and can round it to whole numbers.
            set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.UI.Extensions { internal class Placeholder { } }

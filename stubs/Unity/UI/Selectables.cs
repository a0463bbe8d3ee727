// Stand-in for Unity's UnityEngine.UI controls (no input system or renderer here): Selectable, Button, Toggle,
// ToggleGroup, InputField, Dropdown and ScrollRect, keeping their state and events as Unity does. The host clicks
// through OnPointerClick (nothing happens unless IsActive() && IsInteractable()), types by setting InputField.text
// and picks a Dropdown option by setting value.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public virtual bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    // A click flips isOn; in a group, switching one on switches the others off (and one stays on unless allowSwitchOff).
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && IsActive()
                    && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }
        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; Register(); if (m_Group != null && m_IsOn && IsActive()) m_Group.NotifyToggleOn(this); }
        }

        [System.NonSerialized] ToggleGroup registered;
        void Register()
        {
            if (registered != null) registered.toggles.Remove(this);
            registered = m_Group != null && IsActive() ? m_Group : null;
            if (registered != null) registered.toggles.Add(this);
        }
        void OnEnable() { Register(); }
        void OnDisable() { if (registered != null) registered.toggles.Remove(this); registered = null; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        [System.NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();

        public void NotifyToggleOn(Toggle toggle) { foreach (Toggle t in toggles.ToList()) if (t != toggle) t.isOn = false; }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
    }

    // Setting text (as typing does) shows it in textComponent and fires onValueChanged when it changed.
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        [SerializeField] Text m_TextComponent;
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == (value ?? "")) return;
                m_Text = value ?? "";
                UpdateLabel();
                onValueChanged.Invoke(m_Text);
            }
        }
        void UpdateLabel() { if (m_TextComponent != null) m_TextComponent.text = m_Text; }
    }

    // Setting value (as picking an option does) refreshes captionText, then fires onValueChanged; an unchanged
    // value does neither, as in Unity.
    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;
            public string text { get { return m_Text; } set { m_Text = value; } }
            public OptionData() { }
            public OptionData(string text) { m_Text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] Text m_CaptionText;
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
                m_CaptionText.text = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)].text ?? "" : "";
        }
    }

    // No layout here: normalizedPosition is kept as set (0..1 on each axis; (0,1) is top-left as in Unity).
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        public Vector2 normalizedPosition { get { return m_NormalizedPosition; } set { m_NormalizedPosition = value; } }
    }
}

// Stand-in for UnityEngine.UI (Unity engine, not available here): the widgets hold what the game sets
// and reads; the host clicks buttons and sets toggles and sliders.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Toggle : Selectable
    {
        bool m_IsOn;
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        public bool isOn
        {
            get { return m_IsOn; }
            // This sets the value without raising onValueChanged, where Unity's setter raises it
            // when the value changes.
            set { m_IsOn = value; }
        }
    }

    public class Slider : Selectable
    {
        float m_Value;
        public float minValue;
        public float maxValue = 1f;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
        public float value
        {
            get { return m_Value; }
            // This clamps without raising onValueChanged, where Unity's setter raises it when the
            // value changes.
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public enum TextAnchor { MiddleCenter = 4 }
}

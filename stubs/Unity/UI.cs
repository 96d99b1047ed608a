// Stand-in for UnityEngine.Events, UnityEngine.UI and TextMeshPro (TMPro): the UI components keep
// their values and raise their events when a value changes, as the engine's do. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        // Screen space is the UI's world space here (an overlay canvas).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera and the rect's rotation and scale and always returns true, unlike
            // Unity, which projects the point through the camera onto the rect's plane and returns
            // false when that plane is not hit.
            localPoint = rect == null ? screenPoint : screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image
        {
            get
            {
                // Adds an Image when none is set or found in this stub, unlike Unity, whose getter
                // only returns the target graphic cast to Image.
                if (targetGraphic == null) targetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                return targetGraphic as Image;
            }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        private float current;
        public float value
        {
            get { return current; }
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        private float current;
        public float value
        {
            get { return current; }
            set { float v = Mathf.Clamp01(value); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public class LayoutElement : Behaviour
    {
        public float preferredHeight = -1f;
        public float flexibleHeight = -1f;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Empty in this stub, so no layout is recalculated, unlike Unity, where this rebuilds the
        /// layout under the given root at once so sizes read right after the call are current.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_FontAsset : Object { }

    public class TMP_Text : Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public TMP_Text textComponent;
        private string current = "";
        private static TMP_InputField focused;

        public string text
        {
            get { return current; }
            set { value = value ?? ""; if (value == current) return; current = value; onValueChanged.Invoke(value); }
        }

        /// <summary>
        /// Focus here is only the last field whose Select was called, with no event system
        /// involved, unlike Unity, where the field reports focus while it is being edited.
        /// </summary>
        public bool isFocused { get { return focused == (object)this && isActiveAndEnabled; } }
        public void Select() { focused = this; }
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        public TMP_Text captionText;
        private int current;

        public int value
        {
            get { return current; }
            set
            {
                int v = options.Count > 0 ? Mathf.Clamp(value, 0, options.Count - 1) : value;
                if (v == current) return;
                current = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }
        public void AddOptions(List<string> texts) { foreach (string t in texts) options.Add(new OptionData(t)); RefreshShownValue(); }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = current >= 0 && current < options.Count ? options[current].text : "";
        }
    }
}

// Stand-in for Unity's UnityEvents (UnityEngine.Events) and UI controls (UnityEngine.UI): only
// what the menus, the example and the tests use. Input reaches the controls through the example.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        /// <summary>Listeners removed while the event runs still finish this call, as in Unity.</summary>
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Input reaches a control only while it is active in the hierarchy and interactable.</summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public bool IsInteractable()
        {
            return gameObject.activeInHierarchy && interactable;
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Selectable
    {
        private float currentValue;

        public float minValue;
        public float maxValue = 1f;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Clamped to minValue..maxValue; onValueChanged fires only when the value changes.</summary>
        public float value
        {
            get { return currentValue; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == currentValue) return;
                currentValue = clamped;
                onValueChanged.Invoke(currentValue);
            }
        }
    }

    public class InputField : Selectable
    {
        private string currentText = string.Empty;

        public int characterLimit;
        public float caretBlinkRate = 0.85f;

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        /// <summary>Cut to characterLimit when it is set; onValueChanged fires when the text changes.</summary>
        public string text
        {
            get { return currentText; }
            set
            {
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (value == currentText) return;
                currentText = value;
                onValueChanged.Invoke(currentText);
            }
        }
    }

    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}

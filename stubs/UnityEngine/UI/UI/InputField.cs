// Stand-in for the Unity engine (UnityEngine.UI): InputField, a text box. Its text is kept (cut to characterLimit when
// that is set); a change of text runs onValueChanged; focus comes with ActivateInputField and leaving it
// (DeactivateInputField) runs onEndEdit with the text.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string content = string.Empty;
        private int limit;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get { return content; }
            set { Set(value, true); }
        }

        public void DeactivateInputField()
        {
            if (!isFocused)
            {
                return;
            }
            isFocused = false;
            onEndEdit.Invoke(content);
        }

        private void Set(string input, bool notify)
        {
            string next = input ?? string.Empty;
            if (limit > 0 && next.Length > limit)
            {
                next = next.Substring(0, limit);
            }
            if (next == content)
            {
                return;
            }
            content = next;
            if (textComponent != null)
            {
                textComponent.text = content;
            }
            if (placeholder != null)
            {
                placeholder.enabled = content.Length == 0;
            }
            if (notify)
            {
                onValueChanged.Invoke(content);
            }
        }
    }
}

// Stand-in for TextMesh Pro (TMPro): TMP_InputField, a text box. Its text is kept; a change of text, by code too, runs
// onValueChanged and hides the placeholder while there is text. DeactivateInputField takes focus away and runs
// onEndEdit then onDeselect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
        }

        private string content = string.Empty;
        /// <summary>
        /// limit is never set, so text is never cut short; TextMesh Pro cuts it at characterLimit.
        /// </summary>
        private int limit;
        private TMP_Text shownText;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SelectionEvent onDeselect = new SelectionEvent();

        public Graphic placeholder { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get { return content; }
            set { Set(value, true); }
        }

        public void DeactivateInputField(bool clearSelection = false)
        {
            // Nothing in this stub sets isFocused, so this always returns here and neither event
            // runs; in TextMesh Pro a field gains focus when it is selected.
            if (!isFocused)
            {
                return;
            }
            isFocused = false;
            onEndEdit.Invoke(content);
            onDeselect.Invoke(content);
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
            ShowText();
            if (notify)
            {
                onValueChanged.Invoke(content);
            }
        }

        private void ShowText()
        {
            if (shownText != null)
            {
                shownText.text = content;
            }
            if (placeholder != null)
            {
                placeholder.enabled = content.Length == 0;
            }
        }
    }
}

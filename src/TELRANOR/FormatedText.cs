/*
 * Writes a format string into the sibling Text, with the key content wrapped in a rich-text colour
 * tag. Every SetText overload stores its arguments and ends in the two-argument version, so the
 * parameterless SetText can later redraw with the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    [RequireComponent(typeof(Text))]
    [ExecuteInEditMode]
    public class FormatedText : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        private Text text;

        /// <summary>
        /// The {0} placeholder receives the coloured key content.
        /// </summary>
        [SerializeField]
        [Multiline]
        private string format = "Normal text, {0}";

        [SerializeField]
        private string keyContent = "Key Content";

        [SerializeField]
        private Color keyColor;

        [SerializeField]
        private bool trimFinalString;

        [ContextMenu("SetText")]
        public void SetText()
        {
            SetText(keyContent);
        }

        /// <summary>
        /// When refresImmediately is false, the new colour shows only on the next SetText call.
        /// </summary>
        public void SetKeyContentColor(Color color, bool refresImmediately = false)
        {
            this.keyColor = color;
            if (refresImmediately)
            {
                SetText(keyContent);
            }
        }

        public void SetText(string keyContent)
        {
            SetText(keyContent, keyColor);
        }

        public void SetText(string format, string keyContent)
        {
            SetText(format, keyContent, keyColor);
        }

        public void SetText(string format, string keyContent, Color keyColor)
        {
            this.format = format;
            SetText(keyContent, keyColor);
        }

        /// <summary>
        /// Example: format "Normal text, {0}", content "Key", colour opaque red gives "Normal text,
        /// &lt;color=#FF0000FF&gt;Key&lt;/color&gt;".
        /// </summary>
        public void SetText(string keyContent, Color keyColor)
        {
            this.keyColor = keyColor;
            this.keyContent = keyContent;

            string finalText = string.Format(format, GetFormatedKeyContent(keyContent));

            // With empty key content, "Normal text, " is trimmed to "Normal text,".
            if(trimFinalString)
            {
                finalText = finalText.Trim();
            }

            this.text.text = finalText;
        }

        private string GetFormatedKeyContent(string keyContent)
        {
            // Empty or null content replaces the placeholder with nothing, not with an empty
            // colour tag.
            if (!string.IsNullOrEmpty(keyContent))
            {
                return string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(keyColor), keyContent);
            }
            return string.Empty;
        }

        public void Reset()
        {
            this.text = GetComponent<Text>();
            // Starts the highlight colour at the Text's own colour, so the key does not stand out
            // until a colour is chosen.
            this.keyColor = this.text.color;
        }
    }
}

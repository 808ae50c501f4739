/*
 * Writes one string to every listed Text label whenever Text is set; Awake applies the serialized
 * string unless Text was already assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class TextGroup : MonoBehaviour
    {
        [SerializeField]
        private List<Text> texts = null;

        [SerializeField]
        private string text = string.Empty;

        private bool set;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                foreach (var item in texts)
                {
                    item.text = text;
                }
                set = true;
            }
        }

        public void Awake()
        {
            // Skipping this keeps a value assigned before Awake ran from being overwritten.
            if (!set)
            {
                Text = text;
            }
        }
    }
}

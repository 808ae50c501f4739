// Stand-in for TextMesh Pro's text base class (TMPro.TMP_Text): holds its text; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected float m_fontSize = 36;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        /// <summary>Lines times font size; a line wraps where its characters (half a font size wide) pass the rect width.</summary>
        public float preferredHeight
        {
            get
            {
                if (m_text.Length == 0) return 0;
                float width = rectTransform.rect.width, lines = 0;
                foreach (var line in m_text.Split('\n'))
                    lines += width > 0 ? Math.Max(1, (float)Math.Ceiling(line.Length * m_fontSize / 2 / width)) : 1;
                return lines * m_fontSize;
            }
        }
    }
}

/*
 * Scan-line reveal for Text content: each frame the base animation calls SyncContent, which
 * mirrors the top Text into the mid and bottom copies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class TextScanLineEffect : UIScanLineEffect
    {
        private Text textTop;
        private Text textMid;
        private Text textBottom;

        protected override void OnInit()
        {
            base.OnInit();
            this.textTop = this.contentTop.GetComponent<Text>();
            this.textMid = this.contentMid.GetComponent<Text>();
            this.textBottom = this.contentBottom.GetComponent<Text>();
        }

        protected override void SyncContent()
        {
            // The top Text is the only source, so anything written to mid or bottom is overwritten
            // here.
            this.textMid.text = this.textTop.text;
            this.textBottom.text = this.textTop.text;
        }
    }
}

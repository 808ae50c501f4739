/*
 * Detail panel for one mail. Show looks up the static mail info by id, then sets the subject, the
 * text run through the dynamic text processor and an optional image. It sizes the text to its
 * preferred height and rebuilds the scroll content. The layout is rebuilt in Show and once more on
 * the next Update, and each rebuild scrolls back to the top.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace TELRANOR
{
    public class MailSingleView : MonoBehaviour
    {
        [SerializeField] private Text subjectText;

        [SerializeField] private GameObject imageContentWrapper;
        [SerializeField] private RawImage imageContent;

        [SerializeField] private TextMeshProUGUI textContent;
        [Space]
        [SerializeField] private RectTransform textContentWrapper;

        [SerializeField] private RectTransform scrollRectContent;

        [SerializeField] private ScrollRect scrollRect;

        // Model
        private MailInfo mailInfo;
        private MailData mailData;

        // STATE
        private bool isDirty = false;

        [Space]
        [SerializeField] private UnityEvent showDelegate = new UnityEvent();

        public void Show(MailData mailData)
        {
            this.mailData = mailData;
            mailInfo = MailHelper.GetMailInfo(mailData.id);

            SetContent();
            RebuildLayout();

            isDirty = true;
        
            showDelegate.Invoke();
            FMod.Analytics.LogEvent("OpenMail");
        }

        private void SetContent()
        {
            // The image shows when either the static info has one or the mail data overrides it;
            // the override wins for the texture.
            imageContentWrapper.SetActive(mailInfo.imageContent != null || mailData.useOverridenImage);
            imageContent.texture = mailData.useOverridenImage ? mailData.overridenImage : mailInfo.imageContent;
        
            subjectText.text = mailInfo.subject;
            textContent.text = GameEntry.Instance.dynamicTextProcessor.GetFinalString(mailInfo.content.text);
        }

        public void Update()
        {
            if (isDirty)
            {
                RebuildLayout();
            }
        }

        private void RebuildLayout()
        {
            // Makes TextMeshPro compute the layout input for the new text before preferredHeight
            // is read.
            textContent.CalculateLayoutInputVertical();

            TransformHelper.SetHeight(textContent.rectTransform, textContent.preferredHeight);
            // The text and its wrapper get the same height, so the scroll content measures the
            // full text.
            TransformHelper.SetHeight(textContentWrapper, textContent.preferredHeight);

            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRectContent);

            // In ScrollRect's normalized vertical position, 1 is the top.
            scrollRect.verticalNormalizedPosition = 1;

            isDirty = false;
        }
    }
}

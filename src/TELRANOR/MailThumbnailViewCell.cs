/*
 * Scroller cell for one mail row. SetData shows the subject, the friendly sender name and the
 * unread and attachment markers. Open marks an unread mail as read, hides the marker and passes
 * the mail to the detail view.
 */
using TMPro;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace TELRANOR
{
    public class MailThumbnailViewCell : EnhancedScrollerCellView
    {
        [Header("MailThumbnailViewCell")]
        [SerializeField] private GameObject unreadObject;
        [SerializeField] private GameObject attachmentObject;

        [SerializeField] private TextMeshProUGUI subjectText;
        [SerializeField] private FormatedText senderText;

        [Space]
        [SerializeField] private MailSingleView mailSingleView;

        // Model
        private MailData mailData;
        private MailInfo mailInfo;

        // View
        public void SetData(MailData mailData)
        {
            this.mailData = mailData;
            this.mailInfo = MailHelper.GetMailInfo(mailData.id);

            // Uses the same rule the detail view applies to show its image.
            bool hasAttachment = mailInfo.imageContent != null || mailData.useOverridenImage;
        
            unreadObject.SetActive(!mailData.read);
            attachmentObject.SetActive(hasAttachment);

            subjectText.text = mailInfo.subject;
            senderText.SetText(MailSenderHelper.ToFriendlyName(mailInfo.sender));
        }

        public void Open()
        {
            // Only the first opening marks the mail as read; later openings only show it.
            if (!mailData.read)
            {
                MailHelper.MarkMailAsRead(mailData);
                unreadObject.SetActive(false);
            }

            mailSingleView.Show(mailData);
        }
    }
}

/*
 * Shows a notification badge while there are unread mails. It counts unread mails once on Awake,
 * then adjusts the count from MailHelper's unlock and read events instead of rescanning.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class MailButtonNotificationController : MonoBehaviour
    {
        [SerializeField] private GameObject notificationObject;
        private int unreadMailsCount;


        public void Awake()
        {
            GetUnreadMailsCount();
            UpdateNotification();
            MailHelper.OnMailUnlocked += MailHelper_OnMailUnlocked;
            MailHelper.OnMailRead += MailHelper_OnMailRead;
        }

        public void OnDestroy()
        {
            MailHelper.OnMailUnlocked -= MailHelper_OnMailUnlocked;
            MailHelper.OnMailRead -= MailHelper_OnMailRead;
        }

        private void GetUnreadMailsCount()
        {
            unreadMailsCount = 0;
            foreach (var mailData in GameEntry.Instance.playerDataObject.Data.mails)
            {
                if (!mailData.read)
                {
                    unreadMailsCount++;
                }
            }
        }

        private void MailHelper_OnMailRead(MailData mailData)
        {
            // MailHelper raises OnMailRead only when a mail changes from unread, and
            // OnMailUnlocked only for a newly added mail. This keeps the counter equal to the real
            // unread count.
            unreadMailsCount--;
            UpdateNotification();
        }

        private void MailHelper_OnMailUnlocked(MailInfo mailInfo)
        {
            unreadMailsCount++;
            UpdateNotification();
        }

        private void UpdateNotification()
        {
            notificationObject.SetActive(unreadMailsCount > 0);
        }
    }
}

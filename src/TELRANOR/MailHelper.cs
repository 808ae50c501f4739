/*
 * Central access to mail definitions and the player's unlocked mails. A lookup built once in the
 * static constructor serves definitions by id. UnlockMail adds an unread MailData to player data,
 * marks it dirty and raises OnMailUnlocked. MarkMailAsRead sets the flag and raises OnMailRead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public static class MailHelper
    {
        public const string WelcomeMailId = "CatLady_Welcome";

        public static event Action<MailInfo> OnMailUnlocked = delegate { };
        public static event Action<MailData> OnMailRead = delegate { };
        private static Dictionary<string, MailInfo> mailsInfo;


        /// <summary>
        /// Runs on first use of MailHelper, so GameEntry.Instance and its mails setting must exist
        /// by then.
        /// </summary>
        static MailHelper()
        {
            mailsInfo = GameEntry.Instance.mailsSetting.mails.ToDictionary();
        }

        public static MailInfo GetMailInfo(string mailId)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown id; TryGetMailInfo
            // returns null instead.
            return mailsInfo[mailId];
        }

        public static MailInfo TryGetMailInfo(string mailId)
        {
            MailInfo mailInfo = null;
            mailsInfo.TryGetValue(mailId, out mailInfo);
            return mailInfo;
        }

        public static bool IsMailUnlocked(string mailId)
        {
            foreach (var data in GameEntry.Instance.playerDataObject.Data.mails)
            {
                if (data.id == mailId)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool UnlockMail(MailInfo mailInfo, GTexture2D gTexture2D = null)
        {
            // A duplicate unlock returns false without adding data or raising the event.
            if (IsMailUnlocked(mailInfo.Id))
            {
                return false;
            }

            var mailData = new MailData()
            {
                id = mailInfo.Id,
                read = false,
                overridenImage = gTexture2D,
            };

            mailData.useOverridenImage = !(gTexture2D == null);

            GameEntry.Instance.playerDataObject.Data.mails.Add(mailData);
            GameEntry.Instance.playerDataObject.SetDirty();

            OnMailUnlocked.Invoke(mailInfo);

            return true;
        }

        public static void MarkMailAsRead(MailData mailData)
        {
            // Mail that is already read is left alone, so OnMailRead fires at most once per mail.
            if (mailData.read)
            {
                return;
            }
            mailData.read = true;
            GameEntry.Instance.playerDataObject.SetDirty();
            OnMailRead.Invoke(mailData);
        }
    }
}

/*
 * Component that unlocks mail by id and logs an error, doing nothing else, for an unknown id. The
 * welcome variant also reports the Welcome achievement criterion.
 */
using UnityEngine;

namespace TELRANOR
{
    public class MailUnlocker : MonoBehaviour {
        
        public void UnlockMail(string mailId)
        {
            var mailInfo = MailHelper.TryGetMailInfo(mailId);

            if(mailInfo == null)
            {
                Debug.LogErrorFormat("Mail not found: {0}", mailId);
                return;
            }
            MailHelper.UnlockMail(mailInfo);            
        }

        public void UnlockWelcomeMail() {
            UnlockMail(MailHelper.WelcomeMailId);
            // Runs even when the lookup above failed, since UnlockMail returns no result.
            GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.Welcome, 1);
        }
    }
}

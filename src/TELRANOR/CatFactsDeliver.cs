/*
 * On Awake, once the tutorial is done, unlocks at most one cat-fact mail per engagement day. It
 * advances the counters in low player data only when a mail with the next id exists.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CatFactsDeliver : MonoBehaviour
    {
        private const string CatFactEmailIdFormat = "FactGuy_{0:00}";

        public void Awake()
        {
            LowPlayerData lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;

            if (!lowPlayerData.completedTutorial)
            {
                return;
            }

            if (lowPlayerData.EngagementDays <= lowPlayerData.lastCatFactEmailEngagementDay)
            {
                return;
            }

            int catFactId = lowPlayerData.lastCatFactId + 1;
            // The id is zero-padded to two digits, so lastCatFactId 4 gives "FactGuy_05".
            string mailId = string.Format (CatFactEmailIdFormat, catFactId);
            var mailInfo = MailHelper.TryGetMailInfo(mailId);
            // When no mail has this id, the counters stay unchanged and the same id is tried again
            // on the next Awake.
            if (mailInfo == null)
            {
                return;
            }

            MailHelper.UnlockMail(mailInfo);
            lowPlayerData.lastCatFactEmailEngagementDay = lowPlayerData.EngagementDays;
            lowPlayerData.lastCatFactId = catFactId;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }
    }
}

/*
 * Sends a legendary-cat mail whenever CatHelper reports a found legendary cat, attaching the cat's
 * image as the mail's image override.
 */
using UnityEngine;

namespace TELRANOR
{
    [System.Obsolete]
    public class LegendaryCatsMailDeliver : MonoBehaviour
    {
        private const string MailIdFormat = "CatLady_LegendaryCat_{0}";


        public void Awake()
        {
            CatHelper.OnFoundLegendaryCat += CatHelper_OnFoundLegendaryCat;
        }

        public void OnDestroy()
        {
            CatHelper.OnFoundLegendaryCat -= CatHelper_OnFoundLegendaryCat;
        }

        private void CatHelper_OnFoundLegendaryCat(CatData catData)
        {
            UnlockMail(catData);
        }

        private void UnlockMail(CatData catData)
        {
            // The id uses the current count of unique legendary cat ids without padding, so 2
            // gives "CatLady_LegendaryCat_2". GetMailInfo throws if no mail has that id.
            var id = string.Format(MailIdFormat, GameEntry.Instance.lowPlayerDataObject.Data.legendaryUniqueCatIds.Count);
            var mailInfo = MailHelper.GetMailInfo(id);
            var gTexture2D = new GTexture2D(GObjectStoreType.FileName, catData.singleViewImage.Key);
            MailHelper.UnlockMail(mailInfo, gTexture2D);
        }
    }
}

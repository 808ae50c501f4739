/*
 * Shows and cycles the minimum rarity that auto collect keeps, stored in lowPlayerDataObject's
 * data, which is marked dirty after each change.
 */
using UnityEngine;

namespace TELRANOR
{
	public class AutoCollectSettingPopup : MonoBehaviour
	{
        [SerializeField]
        private CatRarityDisplayer catRarityDisplayer;

        public void UpdateCurrentRarity()
        {
            catRarityDisplayer.SetData(
                GameEntry.Instance.lowPlayerDataObject.Data.minAutoCollectRarity);
        }

        public void SetNextRarity()
        {
            CatRarity currRarity = GameEntry.Instance.lowPlayerDataObject.Data.minAutoCollectRarity;
            // Steps up one enum value per call and wraps from E back to A, so repeated taps cycle
            // through every rarity from A to E.
            if (currRarity != CatRarity.E)
            {
                ++currRarity;
            }
            else
            {
                currRarity = CatRarity.A;
            }

            GameEntry.Instance.lowPlayerDataObject.Data.minAutoCollectRarity = currRarity;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();

            catRarityDisplayer.SetData(currRarity);
        }
	}
}

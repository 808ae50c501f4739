/*
 * Switches the player's cat list between normal and inverse order and shows one of two objects to
 * match. The sign of playerData.catSortOrder is the whole state: positive shows normalSortObject,
 * negative shows inverseSortObject, and zero throws. Awake caches the player data and draws once,
 * LateUpdate redraws when other code changes the order, and ToggleSortOrder flips the sign, stores
 * it and has CatHelper resort the cats.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CatSortOrderToggle : MonoBehaviour
    {
        [SerializeField]
        private GameObject normalSortObject;
        [SerializeField]
        private GameObject inverseSortObject;

        private int lastSortOrder;
        private PlayerData playerData;

        public void Awake()
        {
            playerData = GameEntry.Instance.playerDataObject.Data;

            lastSortOrder = playerData.catSortOrder;
            ViewDynamic();
        }

        public void LateUpdate()
        {
            if (lastSortOrder != playerData.catSortOrder)
            {
                lastSortOrder = playerData.catSortOrder;
                ViewDynamic();
            }
        }

        public void ToggleSortOrder()
        {
            // Multiplying by -1 flips only the sign, so 1 becomes -1 and back again; lastSortOrder
            // is updated before player data so the next LateUpdate sees no mismatch and does not
            // redraw a second time.
            lastSortOrder *= -1;
            ViewDynamic();

            playerData.catSortOrder = lastSortOrder;
            CatHelper.ChangeCatsSorting(GameEntry.Instance.playerDataObject.Data.catSortMode,
                                           lastSortOrder);
            CatHelper.ApplyCurrentSortSettingIfNeeded();
        }

        private void ViewDynamic()
        {
            if (lastSortOrder > 0)
            {
                normalSortObject.SetActive(true);
                inverseSortObject.SetActive(false);
            }
            else if (lastSortOrder < 0)
            {
                normalSortObject.SetActive(false);
                inverseSortObject.SetActive(true);
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }
    }
}

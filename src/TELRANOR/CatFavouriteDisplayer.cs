/*
 * Shows one of two objects depending on whether the current cat is favourited, and stays in sync
 * by subscribing to that CatData's OnDataChanged.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CatFavouriteDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        GameObject isOnObject;
        [SerializeField]
        GameObject isOffObject;


        public override void SetData(CatData catData)
        {
            // Drops the handler from the previous cat so a reused displayer no longer reacts to
            // its changes.
            if (currentCatData != null) {
                currentCatData.OnDataChanged -= CurrentCatData_OnDataChanged;
            }

            currentCatData = catData;
            SetState();

            currentCatData.OnDataChanged += CurrentCatData_OnDataChanged;
        }

        CatData currentCatData;

        /// <summary>
        /// Unsubscribes so the CatData stops calling into this destroyed component.
        /// </summary>
        public void OnDestroy()
        {
            if (currentCatData != null) {
                currentCatData.OnDataChanged -= CurrentCatData_OnDataChanged;
            }
        }

        void CurrentCatData_OnDataChanged()
        {
            SetState();
        }

        void SetState()
        {
            isOnObject.gameObject.SetActive(currentCatData.IsFavourited);
            isOffObject.gameObject.SetActive(!currentCatData.IsFavourited);
        }
    }
}

/*
 * Binds a UI Toggle to one cat's favourite flag. SetData and ClearData detach the runtime listener
 * before setting isOn, and SetData reattaches it afterwards, so only the player's changes reach
 * OnToggleValue_Changed, which writes the flag, fires onFavorite or onUnfavorite and logs an
 * analytics event when a cat is favourited.
 */
using FMod;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatFavouriteToggle : CatComponentDisplayer
    {
        [SerializeField]
        private Toggle toggle;

        private CatData catData;

        [Space]
        [SerializeField]
        private UnityEvent onFavorite = new UnityEvent();

        [SerializeField]
        private UnityEvent onUnfavorite = new UnityEvent();

        public void Reset()
        {
            toggle = GetComponent<Toggle>();
        }

        public override void SetData(CatData catData)
        {
            // Setting isOn raises onValueChanged, so removing the listener first keeps the
            // displayed state from being written back to the cat or firing the favourite events.
            toggle.onValueChanged.RemoveAllListeners();

            this.catData = catData;

            toggle.isOn = catData.IsFavourited;
            toggle.onValueChanged.AddListener(OnToggleValue_Changed);
        }

        public void ClearData()
        {
            catData = null;
            toggle.onValueChanged.RemoveAllListeners();
            toggle.isOn = false;
        }

        private void OnToggleValue_Changed(bool value)
        {
            catData.IsFavourited = value;
            if (value)
            {
                onFavorite.Invoke();
                Analytics.LogEvent("Favorited", 1f, null);
            }
            else
            {
                onUnfavorite.Invoke();
            }
        }
    }
}

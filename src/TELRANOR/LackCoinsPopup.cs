/*
 * Shows how many coins the player is short. TrySpendCoins spends through player data and, on
 * failure, calls Show, which sets the text, fires the inspector event and logs an analytics event.
 */
using UnityEngine;
using FMod;
using UnityEngine.Events;

namespace TELRANOR
{
    public class LackCoinsPopup : MonoBehaviour
    {
        [SerializeField] private FormatedText formatedText;

        [Space]
        [SerializeField] private UnityEvent onShowDelegate = new UnityEvent();

        public void Show(int totalCoinsRequired)
        {
            // This is the absolute difference, so 30 coins against 100 required shows 70.
            var lackValue = (int)Mathf.Abs((float)GameEntry.Instance.playerDataObject.Data.Coins - totalCoinsRequired);
            formatedText.SetText(NumberHelper.ToPrettyCoins(lackValue, true));
            onShowDelegate.Invoke();
            Analytics.LogEvent("Show_LackCoinsPopup", 1f, null);
        }

        public bool TrySpendCoins(double totalCoinsRequired)
        {
            if (GameEntry.Instance.playerDataObject.Data.TrySpendCoins(totalCoinsRequired))
            {
                return true;
            }

            Show((int)totalCoinsRequired);
            return false;
        }
    }
}

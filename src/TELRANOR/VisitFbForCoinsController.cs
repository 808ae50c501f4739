/*
 * Pays a one-time reward for a visit action, tracked by a PlayerPrefs flag. Awake hides the view
 * when the flag is 1, and otherwise rolls the reward and shows it. SetAsVisited adds the coins,
 * sets the flag, saves the prefs at once and hides the view.
 */
using EVROLIN;
using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Do not modify!
    /// </summary>
    public class VisitFbForCoinsController : MonoBehaviour
    {
        [SerializeField] private GameObject viewObject;
        [SerializeField] private FormatedText promptText;

        private const string VisitedKey = "VisitedFbForCoins";

        private int rewardValue;

        public void Awake()
        {
            if (PlayerPrefs.GetInt(VisitedKey, 0) == 1)
            {
                this.viewObject.SetActive(false);
                return;
            }

            GetRewardValue();

            this.viewObject.SetActive(true);
            this.promptText.SetText(NumberHelper.ToPrettyCoins(this.rewardValue));
        }

        public void SetAsVisited()
        {
            GameEntry.Instance.playerDataObject.Data.AddCoins(this.rewardValue);

            PlayerPrefs.SetInt(VisitedKey, 1);
            // Saving right away keeps the flag from being lost if the app exits before prefs are
            // written.
            PlayerPrefs.Save();

            this.viewObject.SetActive(false);
        }

        private void GetRewardValue()
        {
            this.rewardValue = GameEntry.Instance.gameSettingCommon.visitingFbRewardValue;
            // Multiplies the base value by a random factor from Random.Range starting at 1 and
            // truncates to int.
            this.rewardValue = (int)(this.rewardValue * Random.Range(1, GameEntry.Instance.gameSettingCommon.visitingFbRewardLuckyFactor));
        }
    }
}

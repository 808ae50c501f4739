/*
 * Fills a statistics popup from saved player data each time it is enabled. It shows collect, keep
 * and sell counts, counts per rarity, total play time and the highest concurrent cat count.
 */
namespace TELRANOR {
    using UnityEngine;
    using UnityEngine.UI;
    using FMod;
    using System.Collections.Generic;
    using System;

    public class GameStatisticsPopup : MonoBehaviour {

        [SerializeField]
        FormatedText collectsCountText;

        [SerializeField]
        FormatedText keepsCountText;

        [SerializeField]
        FormatedText sellsCountText;

        [Space]
        [SerializeField]
        List<FormatedText> raritiesCount = new List<FormatedText>();

        [SerializeField]
        FormatedText timeSpentText;

        [SerializeField]
        FormatedText maxCCC;

        public void OnEnable() {
            var data = GameEntry.Instance.lowPlayerDataObject.Data;
            collectsCountText.SetText(data.collectsCount.ToString());
            keepsCountText.SetText(data.keepsCount.ToString());
            sellsCountText.SetText(data.sellsCount.ToString());
            // Text fields map by index to data.raritiesCount, so the data needs at least as many
            // entries as there are fields.
            for (int i = 0; i < raritiesCount.Count; i++) {
                raritiesCount[i].SetText(data.raritiesCount[i].ToString());
            }
            // Example: 3725 seconds becomes a TimeSpan of 1 hour 2 minutes 5 seconds, which is
            // then formatted.
            TimeSpan timeSpent = TimeSpan.FromSeconds(data.secondsSpent);
            timeSpentText.SetText(NumberHelper.ToTimeString(timeSpent, true));
            maxCCC.SetText(data.maxConcurrentCatsCount.ToString());
        }
    }
}

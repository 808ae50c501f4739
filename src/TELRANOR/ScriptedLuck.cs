/*
 * Picks a scripted rarity for the current collects count from two sources: a fixed inspector list
 * and the player's dynamic luck events queued by purchases. The higher of the two wins by
 * CatRarity order, and None means no scripted result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public class ScriptedLuck : MonoBehaviour
    {
        [SerializeField] private List<LuckEvent> luckEvents = new List<LuckEvent>();

        [Header("Test")]
        [SerializeField] private CatRarity test_forcedRarity = CatRarity.None;


        public CatRarity GetCurrentScriptedLuck()
        {
            var catRarityFromStaticLuck = GetLuckFromLuckEvents();
            var catRarityFromDynamicLuck = GetLuckFromDynamicLuckEvents();

            return catRarityFromStaticLuck > catRarityFromDynamicLuck ? catRarityFromStaticLuck : catRarityFromDynamicLuck;
        }

        private CatRarity GetLuckFromLuckEvents()
        {
            int collectsCount = GameEntry.Instance.lowPlayerDataObject.Data.collectsCount;

            // Scans from the end and stops at the first event below the current count, so it finds
            // an exact match only when the list is in ascending order.
            for (int i = luckEvents.Count - 1; i >= 0; --i)
            {
                var luckEvent = luckEvents[i];

                if (luckEvent.collectsCount < collectsCount)
                {
                    return CatRarity.None;
                }
                if (luckEvent.collectsCount == collectsCount)
                {
                    return luckEvent.GetRarity();
                }
            }

            return CatRarity.None;
        }


        private CatRarity GetLuckFromDynamicLuckEvents()
        {
            var lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
            int collectsCount = lowPlayerData.collectsCount;
            var luckEvents = lowPlayerData.dynamicLuckEvents;
            for (int i = 0; i < luckEvents.Count; ++i)
            {
                var luckEvent = luckEvents[i];

                if (luckEvent.collectsCount > collectsCount)
                {
                    return CatRarity.None;
                }
                // A matching dynamic event is removed and marked dirty, so it applies once; this
                // happens even when the static result wins. Events whose count has already passed
                // are skipped and stay in the list.
                if (luckEvent.collectsCount == collectsCount)
                {
                    luckEvents.RemoveAt(i);
                    GameEntry.Instance.lowPlayerDataObject.SetDirty();

                    return luckEvent.GetRarity();
                }
            }

            return CatRarity.None;
        }
    }
}

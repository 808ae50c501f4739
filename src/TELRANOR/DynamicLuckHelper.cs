/*
 * Turns a purchased lucky item into scheduled luck events by appending catsCount events to the
 * player's dynamic luck list. Each event fixes the item's rarity at a future collects count.
 * Counts continue from the last queued event, or from the current collects count when the queue is
 * empty. This keeps the list in the ascending order that ScriptedLuck relies on.
 */
using System;

namespace TELRANOR
{
    public static class DynamicLuckHelper
    {
        public static void ActivateLuckyItem(int itemId)
        {
            var itemInfo = GameEntry.Instance.gameSettingCommon.GetLuckyItemInfo(itemId);
            var rarity = itemInfo.rarity;
            var luckEvents = GameEntry.Instance.lowPlayerDataObject.Data.dynamicLuckEvents;

            int currentCollectsCount;
            if (luckEvents.Count == 0)
            {
                currentCollectsCount = GameEntry.Instance.lowPlayerDataObject.Data.collectsCount;
            }
            else
            {
                currentCollectsCount = luckEvents[luckEvents.Count - 1].collectsCount;
            }

            int remainingCatsToCreate = itemInfo.catsCount;
            int remainingCollectsToDistribute = itemInfo.collectsCount;

            for (int i = 0; i < itemInfo.catsCount; ++i)
            {
                // The int overload of Random.Range excludes its upper bound, so with 10 collects
                // over 3 cats the first step is 1 to 3. Every step is at least 1, so event counts
                // strictly increase.
                var deltaCollectsCount = UnityEngine.Random.Range(1, remainingCollectsToDistribute / remainingCatsToCreate + 1);
                var newLuckEventCollectsCount = currentCollectsCount + deltaCollectsCount;

                luckEvents.Add(new LuckEvent()
                {
                    catRarityMin = rarity,
                    catRarityMax = rarity,
                    collectsCount = newLuckEventCollectsCount
                });

                remainingCatsToCreate--;
                remainingCollectsToDistribute -= deltaCollectsCount;
                currentCollectsCount = newLuckEventCollectsCount;
            }

            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }
    }
}

/*
 * Generates collected cats and holds the queue the player works through. A collect creates a
 * current cat plus extra cats in a list; the count is weighted from game settings after the
 * tutorial and fixed at one before it. KeepCurrentCat and SellCurrentCat then pop the next cat
 * from the end of the list until none remain. A batch can also be generated ahead into cachedCats,
 * which the next CollectRandomCats swaps in instead of generating. CollectRandomCat sets each
 * cat's rarity, cost, name, gene and thumbnail, and a maximum rarity of F marks a legendary cat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class Collector : MonoBehaviour
    {
        /// <summary>
        /// Number of cats still queued behind the current one; the view shows it as the result
        /// count.
        /// </summary>
        private int currentCatResultId = 0;
        private List<CatData> collectedCats = new List<CatData>();

        /// <summary>
        /// Batch generated in advance by CollectRadomCatsToCache: every cat of that batch, with the
        /// would-be current cat last.
        /// </summary>
        private List<CatData> cachedCats = new List<CatData>();

        [SerializeField]
        private int test_forceMultiCollect = -1;

        public int LastCollectResultsCount { get; private set; }

        public CatData CurrentCat { get; private set; }

        public bool IsMultiCollect { get { return this.LastCollectResultsCount > 1; } }

        public int CurrentCatResultId
        {
            get { return currentCatResultId; }
            private set { currentCatResultId = value; }
        }

        public List<CatData> CollectedCats
        {
            get { return collectedCats; }
            private set { collectedCats = value; }
        }

        public void CollectRandomCats()
        {
            if(cachedCats.Count > 0)
            {
                // Swapping the two lists avoids copying; the list swapped out is cleared
                // afterwards, ready for the next pre-generation.
                var tmp = collectedCats;
                collectedCats = cachedCats;
                cachedCats = tmp;

                // Takes the last cached cat, which was the current cat at caching time, as the
                // current cat.
                SetNextCatInListAsCurrent();
                cachedCats.Clear();
            }
            else
            {
                CollectRandomCats(CollectedCats);
            }

            IncreaseCollectsCount();
            // Total cats in the batch: the queued ones plus the current one. Example: 3 results
            // give CurrentCat plus 2 queued, so 3.
            LastCollectResultsCount = collectedCats.Count + 1;
            currentCatResultId = collectedCats.Count;

            GameEntry.Instance.achievementsManager.UpdateValue(
                QuestCriteria.CollectCat, 1);
        }

        public void CollectRadomCatsToCache()
        {
            CollectRandomCats(cachedCats);
            // CollectRandomCats set CurrentCat; it goes to the end of the cache, and CurrentCat is
            // cleared so no cat is on show until the cache is used.
            cachedCats.Add(CurrentCat);
            CurrentCat = null;
        }

        private void CollectRandomCats(List<CatData> catsList)
        {
            catsList.Clear();
            int resultsCount = GetResultsCount();

            // Only the first cat of a batch can take the scripted rarity; the rest use the normal
            // maximum.
            CurrentCat = CollectRandomCat(true);
            for (int i = 0; i < resultsCount - 1; i++)
            {
                CatData _currentCat = CollectRandomCat(false);

                catsList.Add(_currentCat);
            }
        }

        private static void IncreaseCollectsCount()
        {
            ++GameEntry.Instance.lowPlayerDataObject.Data.collectsCount;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
            FMod.Analytics.LogEvent("Collect", 1, null);
        }

        public void KeepCurrentCat()
        {
            CatHelper.AddNewCat(CurrentCat);
            // The kept cat's thumbnail and gene data are released once it has been added to the
            // player's cats.
            CurrentCat.thumbnailImage.ReleaseValueIfNoReferences();
            CurrentCat.ReleaseGeneData();
            SetNextCatInListAsCurrent();
        }

        public void SellCurrentCat()
        {
            CatHelper.SellCat(CurrentCat);
            SetNextCatInListAsCurrent();
        }

        public static CatData CollectRandomCat(bool useScriptedRarity, bool staged = true)
        {
            CatData catData;
            CatRarity maxRarity = GetMaxRarity(useScriptedRarity);
            // F selects a legendary cat built from the legendary manager's data instead of a
            // freshly generated gene.
            if (maxRarity == CatRarity.F)
            {
                catData = CreateLegendaryCat();
            }
            else
            {
                catData = CreateNormalCat(maxRarity);
            }
            GeneRarityComputer.FillRarityAndRarityScore(catData);

            // Overrides the rarity computed from the gene so that legendary cats always stay F;
            // their cost is then looked up for F.
            if (maxRarity == CatRarity.F)
            {
                catData.rarity = CatRarity.F;
            }

            var cost = GameEntry.Instance.gameSettingCommon.GetCatCost(catData.rarity);
            catData.cost = cost;

            GameEntry.Instance.catImageExporter.FillThumbnailAndSingleViewWithUnsavedGSprite(catData);

            return catData;
        }

        private int GetResultsCount()
        {
            if(!GameEntry.Instance.lowPlayerDataObject.Data.completedTutorial)
            {
                return 1;
            }

            // Picks one weighted range from the settings and takes its Value as the number of
            // cats, the current one included.
            IntegerRange range = Weighter.PickOne(GameEntry.Instance.gameSettingCommon.collectingCatsCount);
            return range.Value;
        }

        private void SetNextCatInListAsCurrent()
        {
            if(CollectedCats.Count == 0)
            {
                CurrentCat = null;
                return;
            }

            // Pops from the end of the list, and the new count becomes the result id; a 3-cat
            // batch shows 2, then 1, then 0.
            CurrentCat = CollectedCats[CollectedCats.Count - 1];
            CollectedCats.RemoveAt(CollectedCats.Count - 1);
            CurrentCatResultId = CollectedCats.Count;
        }

        private static CatData CreateLegendaryCat()
        {
            var catData = new CatData(1);
            var legendaryManager = GameEntry.Instance.legendaryCatDataManager;
            using (LegendaryCatDataWrapper dataWrapper = legendaryManager.GetRandomLegendaryCat())
            {
                catData.Id = CatHelper.IssueNextCatId();
                catData.soundPitch = CatSoundPitchGenerator.GetRandomPitch();
                catData.Name = dataWrapper.CatName;
                catData.Gene = GameEntry.Instance.genesPool.CreateGene(CatRarity.E, dataWrapper.Gene);
                catData.legendaryUniqueId = dataWrapper.LegendaryUniqueId;
            }

            return catData;
        }

        private static CatData CreateNormalCat(CatRarity maxRarity)
        {
            return new CatData(1)
            {
                Id = CatHelper.IssueNextCatId(),
                Name = GameEntry.Instance.catNameGenerator.GetRandomName(),
                Gene = GameEntry.Instance.genesPool.CreateGene(maxRarity, null),
                soundPitch = CatSoundPitchGenerator.GetRandomPitch()
            };
        }

        private static CatRarity GetMaxRarity(bool useScriptedRarity)
        {
            var maxRarity = CatRarityHelper.GetCatMaxRarity();

            // #scriptedLuck
            if (useScriptedRarity)
            {
                var currentScriptedLuck = GameEntry.Instance.scriptedLuck.GetCurrentScriptedLuck();
                // None means no scripted result is pending, so the normal maximum stands.
                if (currentScriptedLuck != CatRarity.None)
                {
                    maxRarity = currentScriptedLuck;
                }
            }

            return maxRarity;
        }
    }
}

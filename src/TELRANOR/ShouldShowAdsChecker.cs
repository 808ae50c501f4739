using System.Collections.Generic;
using FMod;
using UnityEngine;

namespace TELRANOR
{
    public class ShouldShowAdsChecker : FMod.ShouldShowAdsChecker
    {
        const string FirstAdsCollectsCountKey = "firstAdsCollectsCount";
        const string MidAdsIntervalKey = "midAdsInterval";
        const string MaxAdsKey = "maxAds";

        [SerializeField]
        CatRarity minCatRarityToBlock;

        int collectsCount = 0;

        [SerializeField]
        int firstAdsCollectsCount = 2;

        [SerializeField]
        float midAdsInterval = 60; // seconds

        [SerializeField]
        int maxAds = 5;

        int adsCount = 0;

        System.DateTime lastTimeShowAds = System.DateTime.MinValue;

        public void Start()
        {
            LoadValues();
            RemoteSettings.Updated += RemoteSettings_Updated;
        }

        public void OnDestroy()
        {
            RemoteSettings.Updated -= RemoteSettings_Updated;
        }

        public override bool ShouldShowAds()
        {
            collectsCount++;

            if (GameEntry.Instance.tutorial.IsPlaying)
            {
                return false;
            }

            if (ShouldStopByCollectingRarity())
            {
                return false;
            }

            if (collectsCount < firstAdsCollectsCount)
            {
                return false;
            }

            if ((System.DateTime.Now - lastTimeShowAds).TotalSeconds < midAdsInterval)
            {
                return false;
            }

            if (adsCount >= maxAds)
            {
                return false;
            }

            return true;
        }

        public void SetLastTimeShowAds()
        {
            lastTimeShowAds = System.DateTime.Now;
            adsCount++;
        }

        private void RemoteSettings_Updated()
        {
            firstAdsCollectsCount = RemoteSettings.GetInt(FirstAdsCollectsCountKey, firstAdsCollectsCount);
            midAdsInterval = RemoteSettings.GetFloat(MidAdsIntervalKey, midAdsInterval);
            maxAds = RemoteSettings.GetInt(MaxAdsKey, maxAds);
            SaveValues();
        }

        private bool ShouldStopByCollectingRarity()
        {
            CatData currentCat = GameEntry.Instance.collector.CurrentCat;
            if (currentCat != null && currentCat.rarity >= minCatRarityToBlock)
            {
                return true;
            }

            List<CatData> collectedCats = GameEntry.Instance.collector.CollectedCats;
            if (collectedCats == null || collectedCats.Count == 0)
            {
                return false;
            }

            foreach (CatData catData in collectedCats)
            {
                if (catData.rarity >= minCatRarityToBlock)
                {
                    return true;
                }
            }
            return false;
        }

        private void LoadValues()
        {
            firstAdsCollectsCount = PlayerPrefs.GetInt(FirstAdsCollectsCountKey, firstAdsCollectsCount);
            midAdsInterval = PlayerPrefs.GetFloat(MidAdsIntervalKey, midAdsInterval);
            maxAds = PlayerPrefs.GetInt(MaxAdsKey, maxAds);
        }

        private void SaveValues()
        {
            PlayerPrefs.SetInt(FirstAdsCollectsCountKey, firstAdsCollectsCount);
            PlayerPrefs.SetFloat(MidAdsIntervalKey, midAdsInterval);
            PlayerPrefs.SetInt(MaxAdsKey, maxAds);
        }
    }
}

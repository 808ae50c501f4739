/*
 * Persisted asset wrapping PlayerData. Callers mark it dirty and SaveIfDirty writes it. SaveData
 * stamps LastTimeSaved with the current ticks, which SaveController uses to work out offline time.
 * SaveDataWithoutSaveTime writes without touching that stamp. Loading runs PlayerData.Init, and
 * the test methods reset, replace or bulk-fill the data.
 */
using FENRADEX.Core.Architecture.WritableData;
using System;
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "PlayerData", menuName = "TELRANOR/PlayerData")]
    public class PlayerDataObject : WritableScriptableObject<PlayerData>
    {
        [Header("Growth Device")]
        [SerializeField] private TestPlayerDataObject testDataObject;

        private bool dirtyFlag;

        [Header("Test")]
        [SerializeField] private int testCatsCount = 1000;

        #region Methods

        public void SetDirty()
        {
            dirtyFlag = true;
        }

        public void SaveIfDirty()
        {
            if (dirtyFlag)
            {
                // Goes through the override, so each dirty save also updates LastTimeSaved.
                SaveData();
                dirtyFlag = false;
            }
        }

        public override void SaveData()
        {
            // Local-clock ticks, compared with DateTime.Now.Ticks when the game resumes.
            Data.LastTimeSaved = DateTime.Now.Ticks;
            
            base.SaveData();
        }

        protected override void OnDataLoaded(PlayerData data)
        {
            base.OnDataLoaded(data);

            data.Init();
        }

        public void SaveDataWithoutSaveTime()
        {
            base.SaveData();
        }

        #endregion

        #region Test

        public void Test_SetToDefaultData()
        {
            Editor_CopyDefaultDataToCurrentData();
            SetDirty();
        }

        public void Test_SetToTestData()
        {
            SetCurrentData(testDataObject.Data);
        }

        public void Test_ReInitData()
        {
            Data.Init();
        }

        [ContextMenu("Test_CreateTestCats")]
        public void Test_CreateTestCats()
        {
            // Adds testCatsCount cats with ids 0 to testCatsCount - 1, no gene and the
            // "DefaultCat" resource image, then saves at once, which also stamps the save time.
            for (int i = 0; i < testCatsCount; i++)
            {
                var newCat = new CatData(0);

                newCat.Id = i;
                newCat.Gene = null;
                newCat.Name = string.Format("Test cat {0}", i);
                newCat.thumbnailImage = new GTexture2D(GObjectStoreType.UnityResource, "DefaultCat");
                newCat.singleViewImage = new GTexture2D(GObjectStoreType.UnityResource, "DefaultCat");

                Data.catsData.Add(newCat);
            }

            SaveData();
        }
        #endregion
    }
}

/*
 * Persisted asset wrapping LowPlayerData with deferred saving. Callers mark it dirty, and
 * SaveIfDirty writes it and adds the real time since the previous save to secondsSpent. Direct
 * SaveData throws in play mode, so runtime saves go through that time accounting. Loading runs
 * Init and marks a first launch dirty so that the new install time gets written.
 */
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "LowPlayerDataObject", menuName = "TELRANOR/LowPlayerDataObject")]
    public class LowPlayerDataObject : WritableScriptableObject<LowPlayerData>
    {
        [Header("Growth Device")]
        [SerializeField] private TestLowPlayerDataObject testDataObject;

        [SerializeField] private int test_engagementDays;

        /// <summary>
        /// Starts at 0, so the first save counts from application startup.
        /// </summary>
        private float realTimeSinceLastSave;
        private bool dirtyFlag;

        public void SetDirty()
        {
            dirtyFlag = true;
        }

        public void SaveIfDirty()
        {
            if (dirtyFlag)
            {
                float deltaTime = Time.realtimeSinceStartup - realTimeSinceLastSave;
                realTimeSinceLastSave = Time.realtimeSinceStartup;
                // Time is added only when a dirty save happens, so stretches without any dirty
                // mark are folded into the next save.
                Data.secondsSpent += deltaTime;

                // Calls the base directly to get past the play-mode guard in this class's
                // override.
                base.SaveData();
                dirtyFlag = false;
            }
        }

        public override void SaveData()
        {
            if (Application.isPlaying)
            {
                throw new System.Exception("Use SaveIfDirty() instead");
            }

            base.SaveData();
        }

        protected override void OnDataLoaded(LowPlayerData data)
        {
            base.OnDataLoaded(data);

            data.Init();

            if (data.IsFirstLaunch)
            {
                SetDirty();
            }
        }

        #region Test

        public void Test_SetToDefaultData()
        {
            Editor_CopyDefaultDataToCurrentData();
            SetDirty();
        }
        
        public void Test_SetToTestData()
        {
            SetCurrentData(testDataObject.Data);
            SetDirty();
        }

        public void Test_ReInitData()
        {
            Data.Init();
        }

        #endregion
    }
}

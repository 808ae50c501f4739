/*
 * Drives saving and offline-time resume. Each LateUpdate flushes any dirty data objects. On focus
 * loss it raises OnSaveGame(true), forces the low data dirty, saves both data objects and saves
 * the sound settings. On Start and on focus regain it computes the seconds since
 * PlayerData.LastTimeSaved and raises OnResumeGame. It then saves with isLastChance false, so the
 * next resume measures from this point.
 */
using UnityEngine;

namespace TELRANOR
{
    public class SaveController : MonoBehaviour
    {
        public delegate void SaveGameHandler(bool isLastChance);
        public delegate void ResumeGameHandler(float secondPassed);

        /// <summary>
        /// Static and pre-filled with empty handlers, so raising them needs no null check.
        /// </summary>
        public static event ResumeGameHandler OnResumeGame = (a) => { };
        public static event SaveGameHandler OnSaveGame = (a) => { };

        private PlayerData playerData;
        private LowPlayerData lowPlayerData;

        private PlayerDataObject playerDataObject;
        private LowPlayerDataObject lowPlayerDataObject;

        private float timeTracking;

        public void Awake()
        {
            playerDataObject = GameEntry.Instance.playerDataObject;
            lowPlayerDataObject = GameEntry.Instance.lowPlayerDataObject;

            playerData = playerDataObject.Data;
            lowPlayerData = lowPlayerDataObject.Data;
        }

        public void Start()
        {
            ResumeGame();
        }

        public void LateUpdate()
        {
            playerDataObject.SaveIfDirty();
            lowPlayerDataObject.SaveIfDirty();
        }

        private void SaveGame(bool isLastChance)
        {
            OnSaveGame(isLastChance);

            if (isLastChance)
            {
                // Forced dirty so LowPlayerDataObject adds the session time to secondsSpent even
                // when nothing else changed.
                lowPlayerDataObject.SetDirty();
            }

            lowPlayerDataObject.SaveIfDirty();
            // SaveData runs whether or not the data is dirty, and it stamps LastTimeSaved.
            playerDataObject.SaveData();
            timeTracking = 0;

            EVROLIN.SoundManager.SaveSetting();
        }

        public void OnApplicationFocus(bool focus)
        {
            if (focus == true)
            {
                ResumeGame();
            }
            else
            {
                SaveGame(true);
            }
        }

        private void ResumeGame()
        {
            float secondPassed = 0;
            long lastTicks = playerData.LastTimeSaved;

            // Needs a recorded time (the -99 default fails) that is not in the future; a save 90 s
            // ago gives secondPassed 90.
            if (lastTicks > 0 && lastTicks < System.DateTime.Now.Ticks)
            {
                secondPassed = (float)System.TimeSpan.FromTicks(System.DateTime.Now.Ticks - lastTicks).TotalSeconds;
                OnResumeGame(secondPassed);

                // Saving stamps a new LastTimeSaved; without it a later resume would count the
                // same offline interval again.
                SaveGame(false);
            }
        }
    }
}

/*
 * Keeps one persistent instance that parses the built-in version string and checks for a stored
 * earlier version. It raises onNewVersion when one exists, then saves the current version to
 * PlayerPrefs under VersionKey.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public partial class VersionManager : MonoBehaviour
    {
        const string BetaName = "beta";
        const string ReleaseName = "rl";
        const string VersionKey = "GDVersion";

        /// <summary>
        /// Parsed by VersionInfo, which expects a name followed by three integers, all separated by
        /// dashes.
        /// </summary>
        public const string CurrentVersion = "rl-1-1-2"; 

        public struct VersionInfo
        {
            public string originalName;

            public string name;
            public int value0;
            public int value1;
            public int value2;

            public bool IsBeta { get; private set; }
            public bool IsRelease { get; private set; }

            /// <summary>
            /// For example, "rl-1-1-2" splits into "rl", 1, 1 and 2, which gives IsRelease true and
            /// IsBeta false. Fewer than four parts throws IndexOutOfRangeException, and a
            /// non-numeric part throws FormatException.
            /// </summary>
            public VersionInfo(string originalName)
            {
                this.originalName = originalName;

                var words = originalName.Split('-');

                name = words[0];
                value0 = int.Parse(words[1]);
                value1 = int.Parse(words[2]);
                value2 = int.Parse(words[3]);

                IsBeta = (name == BetaName);
                IsRelease = (name == ReleaseName);
            }
        }

        static VersionManager instance = null;
        public static VersionManager Instance 
        { 
            get => instance; 
            private set => instance = value; 
        }

        public bool IsBeta => CurrentVersionInfo.IsBeta;

        public VersionInfo CurrentVersionInfo { get; private set; }
        public bool HasLastVersion { get; private set; }

        [Header("Editor test")]
        [SerializeField] bool test_forceTriggerNewVersion = false;

        VersionInfo lastVersionInfo;
        public VersionInfo LastVersionInfo => lastVersionInfo;

        [SerializeField] UnityEvent onNewVersion = new UnityEvent();

        public void Awake()
        {
            // A second copy, such as one from reloading the same scene, destroys itself, so Init
            // runs only once.
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);

            Init();
        }

        private void Init()
        {
            CurrentVersionInfo = new VersionInfo(CurrentVersion);
            HasLastVersion = GetLastVersion(out lastVersionInfo);

            // The event fires whenever an earlier version is found, whatever its number.
            if(HasLastVersion)
            {
                onNewVersion.Invoke();
            }

            // The version is written after the check, so the next launch reads it as the last
            // version.
            WriteCurrentVersion();
        }

        private void WriteCurrentVersion()
        {
            PlayerPrefs.SetString(VersionKey, CurrentVersion);
        }
    }
}

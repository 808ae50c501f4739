/*
 * Drives the loading scene: one coroutine runs fixed steps in order while filling a progress bar,
 * then fires onFinshedTasks and unloads this scene after a delay. Progress is counted in weights:
 * a timed fill for initialWeight, the main scene's real load progress scaled by loadSceneWeight,
 * and a timed top-up to the total. Between these steps it may wipe saved data after a
 * beta-to-release update, and it loads the main scene additively. Once GameEntry exists, it asks
 * the collector to cache random cats.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using FENRADEX.Core.Architecture.WritableData;

namespace TELRANOR
{
    public class LoadingScreenController : MonoBehaviour
    {
        [SerializeField] private ProgressBar progressBar;

        [Space]
        [SerializeField] private float initialWeight;
        [SerializeField] private float loadSceneWeight;
        [SerializeField] private float finalWeight;

        private float weightSum;
        private float currentWeight;

        [SerializeField] private string mainSceneName       = "Main";
        [SerializeField] private string loadingSceneName    = "Loading";

        [SerializeField] private float progressBarStartFrom = 0.7F;

        [Space]
        [SerializeField] private float fakeWeightSpeed = 10F;

        [Space]
        [SerializeField] private float unloadDelayed = 2F;

        [Space]
        [SerializeField] private UnityEvent onFinshedTasks = new UnityEvent();


        public void Awake()
        {
            StartCoroutine(LoadCoroutine());
        }

        public void UnloadLoadingScene()
        {
            var op = SceneManager.UnloadSceneAsync(loadingSceneName);
            op.allowSceneActivation = true;
        }



        private IEnumerator LoadCoroutine()
        {
            weightSum = initialWeight + loadSceneWeight + finalWeight;

            yield return StartCoroutine(AddWeightCoroutine(initialWeight));
            yield return StartCoroutine(Init());
            yield return StartCoroutine(LoadMainScene());
            yield return StartCoroutine(Finish());
            yield return StartCoroutine(AddRemainingWeight());

            onFinshedTasks.Invoke();
            yield return new WaitForSeconds(unloadDelayed);
            UnloadLoadingScene();
        }

        private IEnumerator AddWeightCoroutine(float weight)
        {
            float addedWeight = 0F;
            // This fills at fakeWeightSpeed per second regardless of real work, so a speed of 10
            // and a weight of 5 take about half a second. The last frame can add slightly more
            // than requested.
            while (addedWeight < weight)
            {
                float delta = fakeWeightSpeed * Time.deltaTime;
                AddWeight(delta);
                addedWeight += delta;
                yield return null;
            }
        }

        private IEnumerator AddRemainingWeight()
        {
            while (currentWeight < weightSum)
            {
                float delta = fakeWeightSpeed * Time.deltaTime;
                AddWeight(delta);
                yield return null;
            }
        }

        private IEnumerator Init()
        {
            TryClearBetaData();
            yield return null;
        }

        private IEnumerator Finish()
        {
            // Waits frame by frame until GameEntry.Instance is set before using it.
            while (GameEntry.Instance == null)
            {
                yield return null;
            }
            CreatCat();
            yield return null;
        }


        private IEnumerator LoadMainScene()
        {
            var loadSceneOperation = SceneManager.LoadSceneAsync(mainSceneName, LoadSceneMode.Additive);
            loadSceneOperation.allowSceneActivation = false;
            float lastProgress = 0F;
            // While allowSceneActivation is false, Unity holds progress at 0.9, so the loop ends
            // there. Only progress deltas are added, which totals at most 0.9 × loadSceneWeight.
            while (!loadSceneOperation.isDone && loadSceneOperation.progress < 0.9F)
            {
                float delta = (loadSceneOperation.progress - lastProgress);
                lastProgress = loadSceneOperation.progress;
                AddWeight(delta * loadSceneWeight);
                yield return null;
            }
            // Allowing activation lets the scene finish; whatever weight this step left unadded is
            // filled later by AddRemainingWeight.
            loadSceneOperation.allowSceneActivation = true;

            yield return null;
        }

        private void AddWeight(float weight)
        {
            currentWeight += weight;
            // Maps the weight ratio onto the bar's upper range: with progressBarStartFrom 0.7,
            // half the weight shows 0.85 and the full weight shows 1.
            progressBar.SetValue(progressBarStartFrom + (currentWeight / weightSum) * (1 - progressBarStartFrom));
        }

        private void TryClearBetaData()
        {
            // Data is wiped only when the previous run was a beta and this run is a release.
            if (VersionManager.Instance.HasLastVersion)
            {
                if (VersionManager.Instance.LastVersionInfo.IsBeta)
                {
                    if (VersionManager.Instance.CurrentVersionInfo.IsRelease)
                    {
                        ClearAllData();
                    }
                }
            }
        }

        private void CreatCat()
        {
            GameEntry.Instance.collector.CollectRadomCatsToCache();
        }

        /// <summary>
        /// Deletes all writable data and all PlayerPrefs; Save writes the PlayerPrefs deletion to
        /// disk at once.
        /// </summary>
        private void ClearAllData()
        {
            var manager = WritableDataManagerProvider.GetManager();
            manager.DeleteAllData();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }
}

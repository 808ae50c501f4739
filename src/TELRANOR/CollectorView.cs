/*
 * Drives the collect screen. StartCollect spends the coin cost and starts CollectCoroutine, which
 * shows the collecting boxes, waits collectingDelay and then calls FinishWaitingCollect.
 * CollectAndShow can be triggered earlier to generate and display the result, and
 * isCollectedAndShowed ensures the cats are generated only once per collect. The result view then
 * offers keep and sell, which act on the Collector's current cat and raise different events
 * depending on whether the batch still has cats left. Exposure times, particle effects and rarity
 * counters are all looked up by the cat's rarity value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace TELRANOR
{
    public class CollectorView : MonoBehaviour
    {
        // buttons
        [Header("Button")]
        [SerializeField]
        private Button collectButton;
        [SerializeField]
        private GameObject sellKeepButtons;

        // boxes
        [Header("Collect Boxes")]
        [SerializeField]
        private GameObject notCollectingBox;
        [SerializeField]
        private GameObject CollectingBox;
        [SerializeField]
        private GameObject collectResultBox;

        // result box
        [Header("Result box")]
        [SerializeField]
        private CatDisplayer catDisplayer;
        [SerializeField]
        private CatCostDisplayer catCostDisplayer;

        // results count
        [Header("Results count")]
        [SerializeField]
        private GameObject resultsCountObject;
        [SerializeField]
        private Text resultsCountText;

        // cat exposure
        [Header("Cat exposure duration")]
        [SerializeField]
        private List<float> catExposureDurations = new List<float> {3f, 3f, 3f, 3f, 3f};

        // VFX
        [Header("Particle systems")]
        [TooltipAttribute("Must fill all rarities")]
        [SerializeField]
        private List<GameObject> rareParticleSystems = new List<GameObject>();

        // gameplay
        [Header("Gameplay")]
        [SerializeField]
        private float collectingDelay = 3;

        [Space]
        [Header("Cat finished exposure")]
        [SerializeField]
        private UnityEvent onCatFinishedExposure = new UnityEvent();

        [Space]
        [Header("Keep Events")]
        [SerializeField]
        private UnityEvent onKeepCat = new UnityEvent();
        [SerializeField]
        private UnityEvent onKeepLastCat = new UnityEvent();

        [Space]
        [Header("Sell Events")]
        [SerializeField]
        private UnityEvent onSellCat = new UnityEvent();
        [SerializeField]
        private UnityEvent onSellLastCat = new UnityEvent();

        [Space]
        [SerializeField]
        private UnityEvent onSetIntialView = new UnityEvent();
        [SerializeField]
        private UnityEvent onCollected = new UnityEvent();

        public void Awake()
        {
            // Caches the references every handler uses, then starts in the idle view with the
            // collect button shown.
            gameSettingCommon = GameEntry.Instance.gameSettingCommon;
            playerData = GameEntry.Instance.playerDataObject.Data;
            collector = GameEntry.Instance.collector;

            SetInitialView();
        }

        public void Update()
        {
            UpdateView();
        }

        public void StartCollect()
        {
            StartCollect(gameSettingCommon.collectCost);
        }

        /// <summary>
        /// Returns false without starting anything when the coins cannot be spent; AutoCollect uses
        /// that to stop its loop.
        /// </summary>
        public bool StartCollect(int cost)
        {
            if (GameEntry.Instance.lackCoinsPopup.TrySpendCoins(cost))
            {
                StartCoroutine(CollectCoroutine());
                return true;
            }

            return false;
        }

        public void Keep()
        {
            if (collector.CurrentCat != null)
            {
                collector.KeepCurrentCat();
            }
            else
            {
                return;
            }

            // The collector has already moved on after the keep, so a null current cat means the
            // kept one was the last of the batch.
            if (collector.CurrentCat == null)
            {
                onKeepLastCat.Invoke();
            }
            else
            {
                onKeepCat.Invoke();
            }

            // Analytics and the keep counter update only when a cat was actually kept.
            FMod.Analytics.LogEvent("Keep",1,null);
            GameEntry.Instance.lowPlayerDataObject.Data.keepsCount++;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }

        public void Sell()
        {
            if (collector.CurrentCat == null)
            {
                return;
            }

            // Favourited cats are refused with a dialog, and nothing is sold or counted.
            if (collector.CurrentCat.IsFavourited)
            {
                GameEntry.Instance.modalDialogue.Show(
                    GameEntry.Instance.gameSettingCommon.cannotSelFavoritedCatDialogInfo,
                    null, null);
                return;
            }

            collector.SellCurrentCat();
            if (collector.CurrentCat == null)
            {
                onSellLastCat.Invoke();
            }
            else
            {
                onSellCat.Invoke();
            }
            FMod.Analytics.LogEvent("Sell_In_Collect", 1, null);
            GameEntry.Instance.lowPlayerDataObject.Data.sellsCount++;
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }

        public void FinishWaitingCollect()
        {
            if(!isCollecting)
            {
                return;
            }

            // Also stops a pending CollectCoroutine, so calling this early ends the wait and the
            // timed call does not run again; it halts any running exposure timer as well.
            StopAllCoroutines();

            // Ensures a result exists when the wait ends without CollectAndShow having run.
            if (!isCollectedAndShowed)
            {
                CollectAndShow();
            }

            SetResultView();

            // Cleared before the achievement update and onCollected, so later calls return early.
            isCollecting = false;
            GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.CollectResultsCount, collector.LastCollectResultsCount);
            onCollected.Invoke();
        }

        public void CollectAndShow()
        {
            // Calls outside a running collect are ignored.
            if (!isCollecting)
            {
                return;
            }

            Collect();
            ViewCurrentCollectedCat();

            collectResultBox.gameObject.SetActive(true);
            isCollectedAndShowed = true;
        }

        public void ViewCurrentCollectedCat()
        {
            var catData = collector.CurrentCat;
            catDisplayer.SetData(catData);

            FMod.Analytics.LogEvent(string.Format("Collected_{0}", catData.rarity), 1, null);


            resultsCountObject.gameObject.SetActive(collector.IsMultiCollect);
            // Shows how many cats wait behind the current one, for example "x2" for the first cat
            // of a 3-cat batch.
            resultsCountText.text = string.Format("x{0}", collector.CurrentCatResultId);

            // Counts every cat shown, per rarity index.
            ++GameEntry.Instance.lowPlayerDataObject.Data.raritiesCount[(int)catData.rarity];
            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }

        public void ExposeCurrentCollectedCat()
        {
            var cat = collector.CurrentCat;
            catCostDisplayer.SetData(cat);

            // Legendary cats of rarity F are also recorded through FoundLegendaryCat.
            if(cat.rarity == CatRarity.F)
            {
                CatHelper.FoundLegendaryCat(cat);
            }

            GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.FoundCat, 1);
            CatHelper.UpdateCatRarityAchievements(cat);

            // onCatFinishedExposure fires after the cat's rarity-specific exposure time.
            StartCoroutine(ExposureCurrentCatCoroutine());
        }

        public void SetInitialView()
        {
            collectButton.gameObject.SetActive(true);
            sellKeepButtons.SetActive(false);

            notCollectingBox.gameObject.SetActive(true);
            CollectingBox.gameObject.SetActive(false);
            collectResultBox.gameObject.SetActive(false);

            onSetIntialView.Invoke();
        }

        public void ShowRareParticleSystem()
        {
            if (collector.CurrentCat == null)
            {
                return;
            }

            // Turns every effect off, then turns on only the one at the cat's rarity index, so the
            // list needs one entry per rarity.
            foreach (GameObject rareParticleSystem in rareParticleSystems)
            {
                rareParticleSystem.gameObject.SetActive(false);
            }

            rareParticleSystems[(int)collector.CurrentCat.rarity].gameObject.SetActive(true);
        }

        #region CoroutineMethods
        private IEnumerator ExposureCurrentCatCoroutine()
        {
            var catData = collector.CurrentCat;
            float exposureDuration = catExposureDurations[(int)catData.rarity];

            yield return new WaitForSeconds(exposureDuration);

            onCatFinishedExposure.Invoke();
        }

        private IEnumerator CollectCoroutine()
        {
            // Both flags are reset at the start of each collect, so CollectAndShow and
            // FinishWaitingCollect each act once per collect.
            isCollecting = true;
            isCollectedAndShowed = false;

            SetCollectingView();

            yield return new WaitForSeconds(collectingDelay);

            FinishWaitingCollect();
        }
        #endregion

        #region SetViewMethods
        private void SetCollectingView()
        {
            collectButton.gameObject.SetActive(true);
            sellKeepButtons.SetActive(false);

            notCollectingBox.gameObject.SetActive(false);
            CollectingBox.gameObject.SetActive(true);
            collectResultBox.gameObject.SetActive(false);
        }

        private void SetResultView()
        {
            // The result box is left as it is; CollectAndShow is what turns it on.
            collectButton.gameObject.SetActive(false);
            sellKeepButtons.SetActive(true);

            notCollectingBox.gameObject.SetActive(false);
            CollectingBox.gameObject.SetActive(false);
        }
        #endregion

        private void UpdateView()
        {

        }

        /// <summary>
        /// Implementation details
        /// </summary>
        #region PrivateFields
        private bool isCollecting = false;
        /// <summary>
        /// Set once the cats for the current collect have been generated and shown.
        /// </summary>
        private bool isCollectedAndShowed = false;

        /// <summary>
        /// Filled in Awake from GameEntry and used by the handlers after that.
        /// </summary>
        private Collector collector;
        private GameSettingCommon gameSettingCommon;
        private PlayerData playerData;
        #endregion

        #region PrivateMethods
        private void Collect()
        {
            // Generates a new batch, replacing the collector's current cat and queue.
            collector.CollectRandomCats();
        }
        #endregion
    }
}

/*
 * Drives a rewarded video ad button through three states: Available when the ad is ready,
 * Unavailable otherwise, and Resuming while the watch cap is reached. Awake reads timeCap and
 * countCap and picks Available or Unavailable. Update polls for readiness while Unavailable and
 * counts down while Resuming. A finished ad pays rewardValue and records a timestamp; once the
 * count reaches countCap, timestamps older than timeCap are dropped. If the count is still at the
 * cap the state becomes Resuming, and otherwise readiness is checked again.
 */
using EVROLIN;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace TELRANOR
{
    public class VideoRewardController : MonoBehaviour
    {
        [SerializeField] private FormatedText statusText;
        [SerializeField] private Button watchButton;

        private const string RewardAdsId = "rewardedVideo";

        [SerializeField, Space, Multiline] private string countDownPrompt;
        [SerializeField] private string unavailablePrompt;
        [SerializeField, Multiline] private string availablePrompt;

        [SerializeField, Space] private Color availableColor;
        [SerializeField] private Color unavailableColor;

        /// <summary>
        /// Times of finished ads, oldest first. They are kept only in memory, so each new instance
        /// starts with an empty list.
        /// </summary>
        private List<System.DateTime> adsTimeStamps = new List<System.DateTime>();
        private System.TimeSpan timeCap;
        private int countCap;
        private int rewardValue;

        private State currentState;

        [SerializeField, Space] private UnityEngine.Events.UnityEvent onAddedCoins = new UnityEngine.Events.UnityEvent();

        private enum State
        {
            NotInited,
            Available,
            Resuming,
            Unavailable,
        }

        public void Awake()
        {
            this.timeCap = new System.TimeSpan(0, 0, GameEntry.Instance.gameSettingCommon.videoRewardTimeCap);
            this.countCap = GameEntry.Instance.gameSettingCommon.videoRewardCountCap;

            SetVideoState();
        }

        public void Update()
        {
            switch (this.currentState)
            {
                case State.Available:
                    break;

                case State.Resuming:
                    SetResumingState();
                    break;

                case State.Unavailable:
                    SetVideoState();
                    break;

                // Awake always sets Available or Unavailable, so NotInited is not seen here after
                // Awake has run.
                case State.NotInited:
                default:
                    throw new System.NotImplementedException();
            }
        }

        public void WatchAds()
        {
            Advertisement.Show(RewardAdsId, new ShowOptions()
            {
                resultCallback = rs =>
                {
                    // Skipped or failed ads give nothing.
                    if (rs == ShowResult.Finished)
                    {
                        FinishWatchingAds();
                    }
                }
            });
        }

        private void FinishWatchingAds()
        {
            GameEntry.Instance.playerDataObject.Data.AddCoins(this.rewardValue);
            GameEntry.Instance.playerDataObject.SetDirty();

            this.adsTimeStamps.Add(System.DateTime.Now);
            // E.g. with countCap 3 and a timeCap of 3600 s, if all three ads fall within the last
            // hour, the three stamps remain and Resuming begins. If the first was more than an
            // hour ago, it is removed and the button stays usable.
            if (this.adsTimeStamps.Count >= this.countCap)
            {
                RemoveOutOfTimeFrameAds();
            }

            if (this.adsTimeStamps.Count >= this.countCap)
            {
                this.currentState = State.Resuming;
                SetResumingState();
            }
            else
            {
                SetVideoState();
            }

            this.onAddedCoins.Invoke();

            FMod.Analytics.LogEvent("Finish_Watched_ads", 1);
        }

        private void SetVideoState()
        {
            if (Advertisement.IsReady(RewardAdsId))
            {
                SetAvailableState();
            }
            else
            {
                SetUnavailableState();
            }
        }

        private void SetAvailableState()
        {
            // A new reward is rolled only on entering Available from another state, so staying
            // Available keeps the same value.
            if (this.currentState == State.Available)
            {
                return;
            }

            this.currentState = State.Available;

            GetRewardValue();
            this.statusText.SetText(this.availablePrompt, NumberHelper.ToPrettyCoins(this.rewardValue),
                this.availableColor);
            this.watchButton.interactable = true;
        }

        private void SetUnavailableState()
        {
            if (this.currentState == State.Unavailable)
            {
                return;
            }

            this.currentState = State.Unavailable;

            this.statusText.SetText(this.unavailablePrompt, string.Empty);
            this.watchButton.interactable = false;
        }

        private void GetRewardValue()
        {
            this.rewardValue = GameEntry.Instance.gameSettingCommon.videoRewardValue;
            this.rewardValue = (int)(this.rewardValue * Random.Range(1, GameEntry.Instance.gameSettingCommon.videoRewardLuckyFactor));
        }

        private void SetResumingState()
        {
            // Counts down from the oldest stamp. When that stamp passes timeCap it is dropped,
            // leaving countCap minus one, and the state falls back to Available or Unavailable.
            System.TimeSpan elaspedTime = System.DateTime.Now - this.adsTimeStamps[0];
            System.TimeSpan remainingTime = this.timeCap - elaspedTime;
            if (remainingTime.TotalSeconds <= 0)
            {
                this.adsTimeStamps.RemoveAt(0);
                SetVideoState();
                return;
            }

            this.statusText.SetText(this.countDownPrompt, NumberHelper.ToTimeString(remainingTime, false), this.unavailableColor);
            this.watchButton.interactable = false;
        }

        private void RemoveOutOfTimeFrameAds()
        {
            // Stamps are in time order, so the scan stops at the first one still inside the
            // window.
            while (this.adsTimeStamps.Count > 0)
            {
                System.TimeSpan elaspedTime = System.DateTime.Now - this.adsTimeStamps[0];
                System.TimeSpan remainingTime = this.timeCap - elaspedTime;
                if (remainingTime.TotalSeconds <= 0)
                {
                    this.adsTimeStamps.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
        }
    }
}

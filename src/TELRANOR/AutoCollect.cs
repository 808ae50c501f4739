/*
 * Runs an automatic collect loop on top of CollectorView. Play marks the loop active and starts a
 * collect, and the delayed steps CollectDelay and NextCatDelay re-enter Collect or NextCat after
 * their set times; each step does nothing once the loop has stopped. NextCat keeps or sells the
 * collector's current cat by comparing its rarity with the player's chosen minimum. The loop ends
 * when the auto-collect cost can no longer be paid, or when a stop requested through SetStopFlag
 * is honoured at the next Collect or CheckStopFlag. The show and hide events let other objects
 * reflect whether auto collect is unlocked and running.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
	public class AutoCollect : MonoBehaviour
	{
        /// <summary>
        /// True from Play until StopImmediately; every loop step checks it before acting.
        /// </summary>
        [SerializeField]
        [ReadOnly]
        private bool isPlaying;

        /// <summary>
        /// Deferred stop request; StopImmediately clears it together with isPlaying.
        /// </summary>
        private bool stopFlag;

        [Space]
        [SerializeField]
        private CollectorView collectorView;

        [Space]
        [SerializeField]
        private float collectDelayTime = 0.5f;
        [SerializeField]
        private float nextCatDelayTime = 0.5f;

        [Space]
        [SerializeField]
        private UnityEvent hideDelegate = new UnityEvent();
        [SerializeField]
        private UnityEvent showDelegate = new UnityEvent();

        [Space]
        [SerializeField]
        private UnityEvent onPlay = new UnityEvent();
        [SerializeField]
        private UnityEvent onStop = new UnityEvent();

        public void OnEnable()
        {
            if(GameEntry.Instance.lowPlayerDataObject.Data.autoCollectUnlocked)
            {
                showDelegate.Invoke();
            }
            else
            {
                hideDelegate.Invoke();
            }
        }

        public void Play()
        {
            isPlaying = true;
            onPlay.Invoke();
            Collect();
        }

        public void Collect()
        {
            // Outside the loop this acts as a plain manual collect at the normal collect cost, and
            // its result is not checked.
            if(!isPlaying)
            {
                collectorView.StartCollect(GameEntry.Instance.gameSettingCommon.collectCost);
                return;
            }

            // Cancels any pending delayed step, so two timers never drive the loop at once.
            StopAllCoroutines();

            if (stopFlag)
            {
                StopImmediately();
                return;
            }

            // StartCollect returns false when the coins could not be spent, and that ends the
            // loop.
            bool collected = collectorView.StartCollect(GameEntry.Instance.gameSettingCommon.autoCollectCost);
            if(!collected)
            {
                StopImmediately();
            }
        }

        public void Keep()
        {
            if(!isPlaying)
            {
                return;
            }

            collectorView.Keep();
        }

        public void Sell()
        {
            if(!isPlaying)
            {
                return;
            }

            collectorView.Sell();
        }

        public void NextCat()
        {
            if(!isPlaying)
            {
                return;
            }

            var catRarity = GameEntry.Instance.collector.CurrentCat.rarity;
            var minRarity = GameEntry.Instance.lowPlayerDataObject.Data.minAutoCollectRarity;
            // Compares enum values: with a minimum whose value is 2, a cat of value 2 or 3 is kept
            // and a cat of value 1 is sold.
            if (catRarity >= minRarity)
            {
                Keep();
            }
            else
            {
                Sell();
            }
        }

        public void CollectDelay()
        {
            if(!isPlaying)
            {
                return;
            }

            // Collect runs after collectDelayTime unless a later Collect or StopAllCoroutines
            // cancels it first.
            StartCoroutine(CoroutineHelper.DoIn(Collect, collectDelayTime));
        }

        public void NextCatDelay()
        {
            if(!isPlaying)
            {
                return;
            }

            StartCoroutine(CoroutineHelper.DoIn(NextCat, nextCatDelayTime));
        }

        public void HideIfNotPlaying()
        {
            if(!isPlaying)
            {
                hideDelegate.Invoke();
            }
        }

        public void ShowIfAutoCollectUnlocked()
        {
            if (GameEntry.Instance.lowPlayerDataObject.Data.autoCollectUnlocked)
            {
                showDelegate.Invoke();
            }
        }

        public void SetStopFlag()
        {
            // Stops nothing by itself; the request takes effect only when Collect or CheckStopFlag
            // next runs, so the current step is not interrupted.
            stopFlag = true;
        }

        public void StopImmediately()
        {
            isPlaying = false;
            stopFlag = false;
            onStop.Invoke();
        }

        public void HideIfCollecting()
        {
            if(GameEntry.Instance.collector.CurrentCat != null)
            {
                hideDelegate.Invoke();
            }
        }

        public void CheckStopFlag()
        {
            if(stopFlag)
            {
                StopImmediately();
            }
        }
    }
}

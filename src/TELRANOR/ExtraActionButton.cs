/*
 * Turns pointer input into two separate actions: a click and a completed press that is held for
 * holdDelay. Pointer down starts a coroutine that drives the optional progress bar, and pointer up
 * cancels it. A hold that finishes clears clickPotential, so the click that follows the release
 * fires nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TELRANOR
{
    public class ExtraActionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [SerializeField]
        private bool holdEnabled = true;

        [SerializeField]
        private bool clickEnabled = true;

        /// <summary>
        /// Passed as the duration to CoroutineHelper.DoFor, so it sets how long the press must last
        /// before onHoldFinished runs.
        /// </summary>
        [SerializeField]
        private float holdDelay;

        [Space]
        [SerializeField]
        private UnityEvent onClicked = new UnityEvent();

        [SerializeField]
        private UnityEvent onHoldFinished = new UnityEvent();

        [SerializeField]
        private ProgressBar holdingProgressBar;

        /// <summary>
        /// Set on every pointer down and cleared only when a hold completes, which separates a
        /// short press from a finished hold.
        /// </summary>
        private bool clickPotential;

        public bool HoldEnabled
        {
            get { return holdEnabled;}
            set { holdEnabled = value;}
        }

        public bool ClickEnabled
        {
            get {return clickEnabled;}
            set {clickEnabled = value;}
        }

        public void Awake()
        {
            if(holdingProgressBar != null)
            {
                holdingProgressBar.SetValue(0);
            }
        }

        /// <summary>
        /// StopAllCoroutines ends both the hold coroutine and the DoFor coroutine it started on
        /// this component, so an early release never reaches onHoldFinished.
        /// </summary>
        public void StopHolding()
        {
            if(holdingProgressBar != null)
            {
                holdingProgressBar.SetValue(0);
            }
            StopAllCoroutines();
        }

        #region IPointerDownHandler implementation
        public void OnPointerDown(PointerEventData eventData)
        {
            clickPotential = true;
            if(HoldEnabled)
            {
                // The hold starts only when HoldEnabled is true on pointer down; turning it off
                // later does not stop a hold already running.
                StartCoroutine(HoldCoroutine());
            }
        }
        #endregion

        #region IPointerUpHandler implementation
        public void OnPointerUp(PointerEventData eventData)
        {
            StopHolding();
        }
        #endregion

        #region IPointerClickHandler implementation
        /// <summary>
        /// Unity's event system sends pointer up before click, so a hold that completed has already
        /// cleared clickPotential by this point.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(clickPotential && clickEnabled)
            {
                onClicked.Invoke();
            }
        }
        #endregion

        #region Coroutine
        IEnumerator HoldCoroutine()
        {
            // Each value the helper reports goes to the progress bar; yielding on the nested
            // coroutine holds back the code below until it ends.
            yield return StartCoroutine(CoroutineHelper.DoFor((t) =>
            {
                if(holdingProgressBar != null)
                {
                    holdingProgressBar.SetValue(t);
                }
            }, holdDelay, false));

            // Runs while the pointer is still down, before the release.
            onHoldFinished.Invoke();

            clickPotential = false;

            StopHolding();
        }
        #endregion
    }
}

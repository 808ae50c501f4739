/*
 * Shows a floating "+N" or "-N" coin label that fades out. ShowChange picks the sign and colour
 * from the amount; the coroutine then shows the text, fades its alpha over duration and hides it
 * again. Starting a new change stops the running one first, so only the latest change is
 * displayed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CoinsChangeEffect : MonoBehaviour
    {
        [SerializeField]
        private Text text;
        [SerializeField]
        private bool reduced;

        [Space]
        [SerializeField]
        private Color positiveColor;
        [SerializeField]
        private Color negativeColor;

        [Space]
        [SerializeField]
        private float duration;
        [SerializeField]
        private bool unscaledDeltaTime;

        private bool isShowing;

        /// <summary>
        /// Leaves the text visible if a show has already begun by the time Awake runs.
        /// </summary>
        public void Awake()
        {
            if (!isShowing)
            {
                text.gameObject.SetActive(false);
            }
        }

        public void ShowPositive(double changeAmount)
        {
            StopAllCoroutines();
            StartCoroutine(ShowChange(string.Format("+{0}", GetDisplayedCoins(changeAmount)), positiveColor));
        }

        public void ShowNegative(double changeAmount)
        {
            StopAllCoroutines();
            StartCoroutine(ShowChange(string.Format("-{0}", GetDisplayedCoins(changeAmount)), negativeColor));
        }

        public void ShowChange(double changeAmount)
        {
            if(changeAmount > 0)
            {
                ShowPositive(changeAmount);
            }
            else if(changeAmount < 0)
            {
                ShowNegative(changeAmount);
            }
            else
            {
                // A zero change is rejected with ArgumentException, so callers must not report an
                // unchanged balance.
                throw new System.ArgumentException();
            }
        }

        public IEnumerator ShowChange(string changeString, Color color)
        {
            isShowing = true;

            text.text = changeString;
            text.color = color;
            text.gameObject.SetActive(true);

            // Keeps the current RGB and sets alpha to 1 - t, so as t goes from 0 to 1 the label
            // goes from opaque to clear.
            CoroutineHelper.DoForAction changeColorAction = (t) =>
            {
                Color newColor = text.color;
                newColor.a = 1 - t;
                text.color = newColor;
            };

            // The fade runs on this component, so StopAllCoroutines in ShowPositive or
            // ShowNegative also cancels it.
            yield return StartCoroutine(CoroutineHelper.DoFor(changeColorAction, duration, unscaledDeltaTime));

            text.gameObject.SetActive(false);
            isShowing = false;
        }

        private string GetDisplayedCoins(double amount)
        {
            // The caller adds the sign, so only the magnitude is formatted; -1500 and 1500 produce
            // the same text.
            return NumberHelper.ToPrettyReducedCoins(Math.Abs(amount), false);
        }
    }
}

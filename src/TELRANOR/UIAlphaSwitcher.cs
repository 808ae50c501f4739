/*
 * Fades a UI element between two preset alpha values, writing to the CanvasGroup when one is
 * assigned and otherwise to the Graphic's color. Switch calls tween at a constant speed set on
 * first use, so a fade from a midpoint takes proportionally less time. Each finished tween invokes
 * its target's event. ForceFinishImmediately, which also runs on disable, jumps to the pending
 * target and fires its event; the SwitchImmediately calls jump without firing any event.
 */
namespace TELRANOR
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections;
    using UnityEngine.Events;

    public class UIAlphaSwitcher : MonoBehaviour
    {

        /// <summary>
        /// This is not explained in workflow, because the modification on this struct isn't convenient in inspector panel.
        /// </summary>
        [System.Serializable]
        private struct PresetAlpha
        {
            public string name;
            public float alpha;
        }

        #region Components
        [SerializeField] private Graphic graphic;
        [SerializeField] private CanvasGroup canvasGroup;
        #endregion

        #region Parameters

        [Space]
        [SerializeField] private PresetAlpha alpha_0;
        [SerializeField] private PresetAlpha alpha_1;

        [SerializeField] private bool forceFinishWhenDisable = true;
        [Space]
        [SerializeField] private float duration = 1f;
        [SerializeField] private bool unscaledDeltaTime = false;
        #endregion

        #region Internal

        /// <summary>
        /// Alpha units per second, fixed by Init on the first Switch call. Later edits to the
        /// presets or duration do not change it.
        /// </summary>
        private float distancePerSecond;
        private bool inited = false;
        private bool isInAction = false;
        /// <summary>
        /// Target and event of the tween in progress, kept so ForceFinishImmediately can complete
        /// it.
        /// </summary>
        private float currentTargetAlpha;
        private UnityEvent currentUnityEvent;
        #endregion

        #region Events
        [Header("Event")]
        [SerializeField] private UnityEvent onSwitchedTo_0 = new UnityEvent();
        [SerializeField] private UnityEvent onSwitchedTo_1 = new UnityEvent();
        #endregion

        #region Functions

        public void Reset()
        {
            graphic = GetComponent<Graphic>();
            canvasGroup = GetComponent<CanvasGroup>();
        }

        public void OnDisable()
        {
            if (forceFinishWhenDisable)
            {
                ForceFinishImmediately();
            }
        }

        public void ForceFinishImmediately()
        {
            if (isInAction)
            {
                SetGraphicAlpha(currentTargetAlpha);

                if (currentUnityEvent != null)
                {
                    currentUnityEvent.Invoke();
                }

                isInAction = false;
            }
        }

        public void SwitchImmediatelyTo_0()
        {
            SetGraphicAlpha(alpha_0.alpha);
            // Stopping the tween and clearing isInAction means a later force finish will not
            // reapply the old target or fire its event.
            StopAllCoroutines();
            isInAction = false;
        }

        public void SwitchImmediatelyTo_1()
        {
            SetGraphicAlpha(alpha_1.alpha);
            StopAllCoroutines();
            isInAction = false;
        }

        public void SwitchTo_0()
        {
            if (!inited)
            {
                Init();
            }

            // When the component is not active and enabled, the change is applied at once without
            // a coroutine and the event is fired directly.
            if (!isActiveAndEnabled)
            {
                SwitchImmediatelyTo_0();
                onSwitchedTo_0.Invoke();
                return;
            }

            // Cancelling the previous tween drops its event; only the new target's event will
            // fire.
            StopAllCoroutines();
            StartCoroutine(SetAlphaTo(alpha_0.alpha, onSwitchedTo_0));
        }

        public void SwitchTo_1()
        {
            if (!inited)
            {
                Init();
            }

            if (!isActiveAndEnabled)
            {
                SwitchImmediatelyTo_1();
                onSwitchedTo_1.Invoke();
                return;
            }

            StopAllCoroutines();
            StartCoroutine(SetAlphaTo(alpha_1.alpha, onSwitchedTo_1));
        }
        #endregion

        #region Set alpha
        private IEnumerator SetAlphaTo(float targetAlpha, UnityEvent unityEvent)
        {
            isInAction = true;
            currentTargetAlpha = targetAlpha;
            currentUnityEvent = unityEvent;

            float startAlpha = GetGraphicAlpha();

            var distance = Mathf.Abs(startAlpha - targetAlpha);

            // Duration scales with the remaining distance. With presets 0 and 1 and a duration of
            // 1, the speed is 1 per second, so fading from 0.4 to 1 takes 0.6 seconds.
            float time = distance / distancePerSecond;

            var action = new CoroutineHelper.DoForAction((float progress) =>
            {
                SetGraphicAlpha(Mathf.Lerp(startAlpha, targetAlpha, progress));
            });

            yield return StartCoroutine(
                CoroutineHelper.DoFor(action, time, unscaledDeltaTime));

            // check unityEvent is null in case this method is cut off
            if (unityEvent != null)
            {
                unityEvent.Invoke();
            }

            isInAction = false;
        }

        private void Init()
        {
            distancePerSecond = Mathf.Abs(alpha_0.alpha - alpha_1.alpha) / duration;
            inited = true;
        }

        private void SetGraphicAlpha(float value)
        {
            // The CanvasGroup takes priority over the Graphic whenever both are set.
            if (canvasGroup == null)
            {
                var color = graphic.color;
                color.a = value;
                graphic.color = color;
            }
            else
            {
                canvasGroup.alpha = value;
            }
        }

        private float GetGraphicAlpha()
        {
            if (canvasGroup == null)
            {
                return graphic.color.a;
            }
            else
            {
                return canvasGroup.alpha;
            }
        }

        #endregion
    }
}

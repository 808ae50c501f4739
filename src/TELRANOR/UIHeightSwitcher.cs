/*
 * Animates a RectTransform's height between two presets at a constant speed, rebuilding an
 * optional layout root after each change so surrounding layouts follow. The speed is computed once
 * on the first Switch call. When not active and enabled, the component jumps straight to the
 * target. ForceFinishImmediately, which also runs on disable, completes a running tween and fires
 * its event.
 */
namespace TELRANOR
{
    using UnityEngine;
    using System.Collections;
    using UnityEngine.Events;

    public class UIHeightSwitcher : MonoBehaviour
    {
        #region Preset Height
        /// <summary>
        /// This is not explained in workflow, because the modification on this struct isn't convenient in inspector panel.
        /// </summary>
        [System.Serializable]
        private struct PresetHeight
        {
            public string name;
            public float height;
        }
        #endregion

        #region Components
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private RectTransform layoutRebuildRoot;
        #endregion

        #region Parameters
        [Space]
        [SerializeField] private PresetHeight height_0;
        [SerializeField] private PresetHeight height_1;

        [SerializeField] private bool forceFinishWhenDisable = true;
        [Space]
        [SerializeField] private float duration = 1f;
        #endregion

        #region Internal
        /// <summary>
        /// Height units per second from Init. Presets of 100 and 300 with a duration of 1 give 200
        /// per second.
        /// </summary>
        private float distancePerSecond;
        private bool inited = false;
        private bool isInAction = false;
        /// <summary>
        /// Remembered so ForceFinishImmediately can set the final height and fire the matching
        /// event.
        /// </summary>
        private float currentTargetHeight;
        private UnityEvent currentUnityEvent;
        #endregion

        #region Events
        [Header("Event")]
        [SerializeField] private UnityEvent onSwitchedTo_0 = new UnityEvent();
        [SerializeField] private UnityEvent onSwitchedTo_1 = new UnityEvent();
        #endregion

        public void OnDisable()
        {
            if(forceFinishWhenDisable)
            {
                ForceFinishImmediately();
            }
        }

        public void ForceFinishImmediately()
        {
            if(isInAction)
            {
                // The tween is stopped first so it cannot keep writing heights after the jump to
                // the target.
                StopAllCoroutines();
                rectTransform.SetHeight(currentTargetHeight);

                if (currentUnityEvent != null)
                {
                    currentUnityEvent.Invoke();
                }

                isInAction = false;
            }
        }

        public void SwitchImmediatelyTo_0()
        {
            rectTransform.SetHeight(height_0.height);
            // Immediate switches rebuild the layout root but fire no event of their own.
            TryRebuildRootLayout();
        }

        public void SwitchImmediatelyTo_1()
        {
            rectTransform.SetHeight(height_1.height);
            TryRebuildRootLayout();
        }

        public void SwitchTo_0()
        {
            if(!inited)
            {
                Init();
            }

            // When not active and enabled, the height jumps and the event fires at once, without a
            // coroutine.
            if (!isActiveAndEnabled)
            {
                SwitchImmediatelyTo_0();
                onSwitchedTo_0.Invoke();
                return;
            }

            // Cancelling the running tween drops its event; only the new target's event fires.
            StopAllCoroutines();
            StartCoroutine(SetHeightTo(height_0.height, onSwitchedTo_0));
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
            StartCoroutine(SetHeightTo(height_1.height, onSwitchedTo_1));
        }

        private IEnumerator SetHeightTo(float targetHeight, UnityEvent unityEvent)
        {
            isInAction = true;
            currentTargetHeight = targetHeight;
            currentUnityEvent = unityEvent;

            // The tween starts from the current rect height, so a switch during a tween continues
            // from where it stopped. For example, going from 200 toward 300 at 200 per second
            // takes 0.5 seconds.
            float startHeight = rectTransform.rect.height;

            var distance = Mathf.Abs(startHeight - targetHeight);

            float time = distance / distancePerSecond;

            var action = new CoroutineHelper.DoForAction((float progress) =>
            {
                rectTransform.SetHeight(Mathf.Lerp(startHeight, targetHeight, progress));
                // Rebuilding on every step keeps parent layouts in step with the changing height.
                TryRebuildRootLayout();
            });

            yield return StartCoroutine(
                CoroutineHelper.DoFor(action, time));

            // check unityEvent is null in case this method is cut off
            if(unityEvent != null)
            {
                unityEvent.Invoke();
            }

            isInAction = false;
        }

        public void Reset()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        private void Init()
        {
            distancePerSecond = Mathf.Abs(height_0.height - height_1.height) / duration;

            inited = true;
        }

        private void TryRebuildRootLayout()
        {
            if(layoutRebuildRoot != null)
            {
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(layoutRebuildRoot);
            }
        }
    }
}

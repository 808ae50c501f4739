/*
 * Moves a RectTransform's anchored position between two presets along a straight line at a
 * constant speed, invoking the target's event on arrival. The speed is fixed on the first Switch
 * call. When not active and enabled, the element jumps immediately. ForceFinishImmediately, which
 * also runs on disable, stops a running move, places the element at its target and fires its
 * event.
 */
namespace TELRANOR
{
    using UnityEngine;
    using System.Collections;
    using UnityEngine.Events;

    public class UIPosSwitcher : MonoBehaviour
    {
        /// <summary>
        /// This is not explained in workflow, because the modification on this struct isn't convenient in inspector panel.
        /// </summary>
        [System.Serializable]
        private struct PresetPos
        {
            public string name;
            public Vector2 pos;
        }

        #region Components
        [SerializeField] private RectTransform rectTransform;
        #endregion

        #region Parameters
        [Space]
        [SerializeField] private PresetPos anchoredPos_0;
        [SerializeField] private PresetPos anchoredPos_1;

        [SerializeField] private bool forceFinishWhenDisable = true;
        [Space]
        [SerializeField] private float duration = 1f;
        #endregion

        #region Internal
        /// <summary>
        /// Units per second from Init. Presets (0,0) and (300,400) are 500 apart, so with a
        /// duration of 1 the speed is 500 per second.
        /// </summary>
        private float distancePerSecond;
        private bool inited = false;
        private bool isInAction = false;
        /// <summary>
        /// Target and event of the move in progress, used by ForceFinishImmediately.
        /// </summary>
        private Vector2 currenetTargetPos;
        private UnityEvent currentUnityEvent;
        #endregion

        #region Events
        [Header("Event")]
        [SerializeField] private UnityEvent onSwitchedTo_0 = new UnityEvent();
        [SerializeField] private UnityEvent onSwitchedTo_1 = new UnityEvent();
        #endregion

        public void OnDisable()
        {
            if (forceFinishWhenDisable)
            {
                ForceFinishImmediately();
            }
        } 

        public void SwitchImmediatelyTo_0()
        {
            // Immediate switches fire no event of their own.
            rectTransform.anchoredPosition = anchoredPos_0.pos;
        }

        public void SwitchImmediatelyTo_1()
        {
            rectTransform.anchoredPosition = anchoredPos_1.pos;
        }

        public void SwitchTo_0()
        {
            if (!inited)
            {
                Init();
            }

            // When not active and enabled, the position is set and the event fired at once,
            // without a coroutine.
            if (!isActiveAndEnabled)
            {
                SwitchImmediatelyTo_0();
                onSwitchedTo_0.Invoke();
                return;
            }

            // A move that is already running is cancelled and its event dropped.
            StopAllCoroutines();
            StartCoroutine(MoveTo(anchoredPos_0.pos, onSwitchedTo_0));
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
            StartCoroutine(MoveTo(anchoredPos_1.pos, onSwitchedTo_1));
        }

        public void ForceFinishImmediately()
        {
            if (isInAction)
            {
                StopAllCoroutines();
                rectTransform.anchoredPosition = currenetTargetPos;

                if (currentUnityEvent != null)
                {
                    currentUnityEvent.Invoke();
                }

                isInAction = false;
            }
        }

        private IEnumerator MoveTo(Vector2 targetPos, UnityEvent unityEvent)
        {
            isInAction = true;
            currenetTargetPos = targetPos;
            currentUnityEvent = unityEvent;

            Vector2 startPos = rectTransform.anchoredPosition;

            var distance = Vector2.Distance(startPos, targetPos);

            // Time scales with the remaining distance. Going from (150,200) to (300,400) at 500
            // per second takes 0.5 seconds.
            float time = distance / distancePerSecond;

            var action = new CoroutineHelper.DoForAction((float progress) =>
            {
                // Lerping both axes together keeps the path straight, so x and y arrive at the
                // same moment.
                rectTransform.anchoredPosition = Vector2.Lerp(startPos, targetPos, progress);
            });

            yield return StartCoroutine(
                CoroutineHelper.DoFor(action, time));

            // check unityEvent is null in case this method is cut off
            if (unityEvent != null)
            {
                unityEvent.Invoke();
            }

            isInAction = false;
        }

        public void Reset()
        {
            // Reset fills the reference from this GameObject.
            rectTransform = GetComponent<RectTransform>();
        }

        private void Init()
        {
            distancePerSecond = Vector2.Distance(anchoredPos_0.pos, anchoredPos_1.pos) / duration;

            inited = true;
        }
    }
}

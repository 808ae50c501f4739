/*
 * Plays a timed animation: a coroutine raises onStart, turns elapsed frame time into progress from
 * 0 to 1, optionally flips it, and feeds it to every setter each frame before raising onFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class ScriptedAnimator : MonoBehaviour
    {
        [SerializeField] List<ScriptedValueSetter> scriptedValueSetters;
        [SerializeField] bool inverse;
        [SerializeField] float duration = 1.0f;

        [Space]

        [SerializeField] UnityEvent onStart = new UnityEvent();
        [SerializeField] UnityEvent onFinished = new UnityEvent();
        public void StartAnimation()
        {
            StartCoroutine(Animate());
        }

        IEnumerator Animate()
        {
            onStart.Invoke();
            var timeTracker = 0.0f;
            // With duration zero or negative the loop is skipped and only the two events fire.
            while (timeTracker < duration)
            {
                // MoveTowards stops exactly at duration, so the last frame always passes t = 1, or
                // 0 when inverse.
                timeTracker = Mathf.MoveTowards(timeTracker, duration, Time.deltaTime);
                var t = (timeTracker / duration);

                if (inverse)
                    t = 1.0f - t;
                foreach (var item in scriptedValueSetters)
                {
                    item.SetValueAt(t);
                }
                yield return null;
            }

            onFinished.Invoke();
        }
    }
}

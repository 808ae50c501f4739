/*
 * Plays a named DragonBones animation on an armature with a loop count and time scale set in the
 * Inspector, and reports its begin, its completion and named frame events through UnityEvents.
 * Play waits for the armature's animation to exist, then PlayImmediately registers the frame-event
 * listeners, applies the time scale, starts playback, sets isPlaying and fires onBegin. Update
 * watches for playback to end, then unregisters the listeners and fires onCompleted. The
 * stop-at-progress methods act on currentAnimationName, the last name passed to Play.
 */
using DragonBones;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class DBBasicControl : MonoBehaviour
    {
        [SerializeField]
        private UnityArmatureComponent armatureComponent;

        [Space]
        [SerializeField]
        private string animationName;
        private bool isPlaying;
        private string currentAnimationName = string.Empty;

        [SerializeField]
        private int loopsCount = 1;

        [SerializeField]
        private float timeScale = 1;

        [Space]
        [SerializeField]
        private UnityEvent onBegin = new UnityEvent();

        [SerializeField]
        private UnityEvent onCompleted = new UnityEvent();

        [Space]
        [SerializeField]
        private List<DBEventListener> eventsListeners = new List<DBEventListener>();

        public void Play()
        {
            Play(animationName);
        }

        public void Play(string animationName)
        {
            // The name is recorded before playback so StopAtProgress targets this animation even
            // while the start is still waiting on the coroutine.
            currentAnimationName = animationName;

            //Images were not initialized yet
            if (armatureComponent.animation == null)
            {
                StartCoroutine(Play(animationName, loopsCount));
            }
            else
            {
                PlayImmediately(animationName, loopsCount);
            }
        }

        public void Stop()
        {
            armatureComponent.animation.Stop(null);
        }

        public void StopAtProgress(float progress)
        {
            armatureComponent.animation.GotoAndStopByProgress(currentAnimationName, progress);
        }

        public void StopAtCurrentProgress()
        {
            float currentTime = armatureComponent.animation.lastAnimationState.currentTime;
            float totalTime = armatureComponent.animation.lastAnimationState.totalTime;

            // The fraction of the most recent animation state that has elapsed: 0.5 s into a 2 s
            // state gives 0.25, where StopAtProgress then holds it.
            float progress = currentTime / totalTime;

            StopAtProgress(progress);
        }

        public void Update()
        {
            // isPlaying is this component's own flag and only PlayImmediately sets it, so
            // completion is reported once per playback and only for playback started here.
            if (isPlaying
               && !armatureComponent.animation.isPlaying)
            {
                isPlaying = false;
                RemoveAllDBEventsListeners();
                onCompleted.Invoke();
            }
        }

        private IEnumerator Play(string animationName, int count)
        {
            int updateCounts = 0;

            //Images were not initialized yet
            while (armatureComponent.animation == null)
            {
                updateCounts++;
                // The first null check yields one frame; if the animation is still null on the
                // next frame, the coroutine throws.
                if (updateCounts == 2)
                {
                    throw new Exception();
                }
                yield return null;
            }

            PlayImmediately(animationName, count);
        }

        private void PlayImmediately(string animationName, int count)
        {
            AddAllDBEventsListeners();

            armatureComponent.animation.timeScale = timeScale;
            armatureComponent.animation.Play(animationName, count);

            isPlaying = true;
            onBegin.Invoke();
        }

        private void AddAllDBEventsListeners()
        {
            foreach (DBEventListener listener in eventsListeners)
            {
                // Every listener is registered under the same frame-event type, and each handler
                // then filters by event name.
                armatureComponent.AddDBEventListener("frameEvent", listener.EventHandler);
            }
        }

        private void RemoveAllDBEventsListeners()
        {
            foreach (DBEventListener listener in eventsListeners)
            {
                armatureComponent.RemoveDBEventListener("frameEvent", listener.EventHandler);
            }
        }

        [Serializable]
        private class DBEventListener
        {
            public string eventName;

            [SerializeField]
            private UnityEvent eventDelegate;

            /// <summary>
            /// Invokes eventDelegate only for frame events whose name equals eventName, so several
            /// listeners can share that one event type.
            /// </summary>
            public void EventHandler(string eventType, EventObject eventObject)
            {
                if (eventDelegate != null
                    && eventObject.name == eventName)
                {
                    eventDelegate.Invoke();
                }
            }
        }
    }
}

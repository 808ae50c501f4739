/*
 * Runs one tutorial step. Begin saves sibling indexes and highlights both the listed and the
 * supplied objects, tags condition objects with StageId, and sets the fog and the raycast blocker.
 * It then applies the narrative, raises the begin events and can start a timer that advances the
 * tutorial. Finish reverses this: it stops the timer, unhighlights now or after a delay, clears
 * the ids, raises the finish events and lets the suppliers clean up. Begin and Finish must
 * alternate, because Finish restores state that Begin saved.
 */
using System.Collections;
using System.Collections.Generic;
using FENRADEX.Core.Architecture;
using UnityEngine;

namespace TELRANOR
{
    public class TutorialStage : MonoBehaviour
    {
        [SerializeField] private bool showRaycastBlocker;

        [Space]
        [SerializeField] private TutorialNarrativeInstance narrativeInstance;
        [SerializeField] private TutorialObjectsSupplier dynamicHighlightObjects = null;
        
        [Header("Condition")]
        [SerializeField] private TutorialObjectsSupplier dynamicConditionObjects = null;
        [SerializeField] private bool showFog = true;

        [Header("Timer")]
        [SerializeField] private float nextStageTimer = -1f;

        [Header("Highlighting")]
        [SerializeField] private float delayedUnhighlight = -1f;
        [SerializeField] private List<TutorialObject> highlightObjects = new List<TutorialObject>();
        [SerializeField] private List<TutorialObject> conditionObjects = new List<TutorialObject>();

        [Header("Events")]
        [Space]
        [SerializeField] private OrderedEventDispatcher onBegin = new OrderedEventDispatcher();
        [SerializeField] private OrderedEventDispatcher onFinish = new OrderedEventDispatcher();

        public int StageId { get; set; }
        public TutorialNarrativeInstance NarrativeInstance { get => narrativeInstance; private set => narrativeInstance = value; }

        public void Begin()
        {
            // Indexes are saved before highlighting, because Highlight moves each object out of
            // its parent and its original index would be lost.
            SaveHighlightObjectSiblingIndexes();
            HightlightAllObjects();
            
            // Tags are set before the begin events fire, so NextStageConditionally called from
            // those events already sees this stage's id.
            AssignIdToConditionObjects();
            if (showFog)
            {
                GameEntry.Instance.tutorial.ShowFog();
            }
            else
            {
                GameEntry.Instance.tutorial.HideFog();
            }
            // The blocker is set on every stage, so the previous stage's setting never carries
            // over.
            GameEntry.Instance.tutorial.raycastBlockerObject.SetActive(showRaycastBlocker);

            SetNarrative();
            GameEntry.Instance.tutorial.SetActiveTutorialNarrativeInstance(NarrativeInstance);

            onBegin.Dispatch();
            // Only the listed condition objects get OnBeginStage; supplied ones only receive the
            // id.
            foreach (var item in conditionObjects)
            {
                item.OnBeginStage.Invoke();
            }

            if (nextStageTimer > 0)
            {
                StartCoroutine(GoNextStage());
            }
        }

        public void Finish()
        {
            // Cancels a pending GoNextStage so an early Finish does not advance the tutorial a
            // second time. A pending Invoke is not a coroutine and is not cancelled here.
            StopAllCoroutines();

            if (delayedUnhighlight <= 0)
            {
                UnhightlightAllObjects();
            }
            else
            {
                // Invoke looks the method up by its name string, so renaming
                // UnhightlightAllObjects silently stops the delayed unhighlight.
                Invoke("UnhightlightAllObjects", delayedUnhighlight);
            }

            // Ids are cleared at once, even when unhighlighting is delayed, so condition objects
            // stop advancing the tutorial immediately.
            RemoveIdFromConditionObjects();

            onFinish.Dispatch();
            foreach (var item in conditionObjects)
            {
                item.OnFinishStage.Invoke();
            }

            if (dynamicConditionObjects != null)
            {
                dynamicConditionObjects.Finish();
            }
            if (dynamicHighlightObjects != null)
            {
                dynamicHighlightObjects.Finish();
            }
        }

        private void SetNarrative()
        {
            var tutorialNarrative = GameEntry.Instance.tutorial.tutorialNarrative;

            // The overlay is hidden when the stage has no narrative instance, and is shown before
            // SetFromInstance fills it.
            tutorialNarrative.SetActive(NarrativeInstance != null);

            if (NarrativeInstance != null)
            {
                tutorialNarrative.SetFromInstance(NarrativeInstance);
            }
        }

        private void HightlightAllObjects()
        {
            for (int i = 0; i < highlightObjects.Count; i++)
            {
                highlightObjects[i].Highlight(false);
            }

            if (dynamicHighlightObjects != null)
            {
                foreach (var item in dynamicHighlightObjects)
                {
                    item.Highlight(false);
                }
            }
        }

        /// <summary>
        /// Each object goes back to its parent without its index, and all indexes are restored only
        /// at the end. The saved indexes were taken with every object present, so restoring them
        /// after all objects have returned reproduces the original order.
        /// </summary>
        private void UnhightlightAllObjects()
        {
            foreach (var item in highlightObjects)
            {
                item.Unhighlight(false);
            }

            if (dynamicHighlightObjects != null)
            {
                foreach (var item in dynamicHighlightObjects)
                {
                    item.Unhighlight(false);
                }
            }

            RestoreHighlightObjectSiblingIndexes();
        }

        private void SaveHighlightObjectSiblingIndexes()
        {
            for (int i = 0; i < highlightObjects.Count; i++)
            {
                highlightObjects[i].SaveSiblingIndex();
            }

            if (dynamicHighlightObjects != null)
            {
                foreach (var item in dynamicHighlightObjects)
                {
                    item.SaveSiblingIndex();
                }
            }
        }

        private void RestoreHighlightObjectSiblingIndexes()
        {
            for (int i = 0; i < highlightObjects.Count; i++)
            {
                highlightObjects[i].RestoreSiblingIndex();
            }

            if (dynamicHighlightObjects != null)
            {
                foreach (var item in dynamicHighlightObjects)
                {
                    item.RestoreSiblingIndex();
                }
            }
        }

        private void AssignIdToConditionObjects()
        {
            foreach (var item in conditionObjects)
            {
                item.ConditionStageId = StageId;
            }

            if (dynamicConditionObjects != null)
            {
                foreach (var item in dynamicConditionObjects)
                {
                    item.ConditionStageId = StageId;
                }
            }
        }
        private void RemoveIdFromConditionObjects()
        {
            foreach (var item in conditionObjects)
            {
                item.ConditionStageId = -1;
            }

            if (dynamicConditionObjects != null)
            {
                foreach (var item in dynamicConditionObjects)
                {
                    item.ConditionStageId = -1;
                }
            }
        }

        /// <summary>
        /// Started by Begin only when nextStageTimer is positive, and stopped by StopAllCoroutines
        /// in Finish.
        /// </summary>
        private IEnumerator GoNextStage()
        {
            yield return new WaitForSeconds(nextStageTimer);
            GameEntry.Instance.tutorial.NextStage();
        }
    }
}

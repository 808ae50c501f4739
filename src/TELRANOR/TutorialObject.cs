/*
 * Lets a UI object be lifted beside the tutorial fog and put back afterward. Highlight saves the
 * parent, the local position and optionally the sibling index, then reparents the object next to
 * the fog. Unhighlight restores them, so it must follow a Highlight. ConditionStageId ties the
 * object to a stage, so its events can advance the tutorial only while that stage is current.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    [DisallowMultipleComponent]
    public class TutorialObject : MonoBehaviour
    {
        [SerializeField] private bool saveLocalPosition;

        private Transform savedParent;
        private int savedSiblingIndex;
        private Vector3 savedLocalPosition;

        private bool isHighlighting = false;

        [Header("Events")]
        [SerializeField] private UnityEvent onBeginStage = new UnityEvent();
        [SerializeField] private UnityEvent onFinishStage = new UnityEvent();

        /// <summary>
        /// -1 means no stage. TutorialStage sets the stage id in Begin and resets it to -1 in
        /// Finish.
        /// </summary>
        private int conditionStageId = -1;
        
        public int ConditionStageId { get => conditionStageId; set => conditionStageId = value; }
        public UnityEvent OnBeginStage { get => onBeginStage; private set => onBeginStage = value; }
        public UnityEvent OnFinishStage { get => onFinishStage; private set => onFinishStage = value; }
 
        [ContextMenu("Highlight")]
        public void Highlight()
        {
            Highlight(true);
        }
        /// <summary>
        /// Passing false keeps a sibling index saved earlier through SaveSiblingIndex, which is
        /// what TutorialStage does before it highlights a batch of objects.
        /// </summary>
        public void Highlight(bool saveSiblingIndex)
        {
            SaveInfo(saveSiblingIndex);
            
            var fogTransform = GetFogTransform();
            // Moving to the fog's parent makes the object a sibling of the fog, which
            // SetRightUnder needs in order to place it relative to the fog.
            transform.SetParent(fogTransform.parent);
            transform.SetRightUnder(fogTransform);

            isHighlighting = true;
        }

        [ContextMenu("Unhighlight")]
        public void Unhighlight()
        {
            Unhighlight(true);
        }
        public void Unhighlight(bool restoreSiblingIndex)
        {
            // savedParent comes from the last Highlight. Before any Highlight it is null, and
            // SetParent(null) moves the object to the scene root.
            transform.SetParent(savedParent);

            // The local position is always saved, but it is restored only when saveLocalPosition
            // is set.
            if (saveLocalPosition)
            {
                transform.localPosition = savedLocalPosition;
            }

            if (restoreSiblingIndex)
            {
                RestoreSiblingIndex();
            }

            isHighlighting = false;
        }

        public void NextStage()
        {
            GameEntry.Instance.tutorial.NextStage();
        }

        /// <summary>
        /// Advances only while the tutorial is playing and its current stage id matches this
        /// object's id. After Finish the id is -1, so a late event from that object is ignored
        /// unless the current stage id is also -1.
        /// </summary>
        public void NextStageConditionally()
        {
            var tutorial = GameEntry.Instance.tutorial;
            if (tutorial.IsPlaying && tutorial.CurrentStageId == ConditionStageId)
            {
                NextStage();
            }
        }

        public void SaveSiblingIndex()
        {
            savedSiblingIndex = transform.GetSiblingIndex();
        }
        
        [ContextMenu("RestoreSiblingIndex")]
        public void RestoreSiblingIndex()
        {
            transform.SetSiblingIndex(savedSiblingIndex);
        }

        private void SaveInfo(bool saveSiblingIndex)
        {
            savedParent = transform.parent;
            savedLocalPosition = transform.localPosition;
            
            if (saveSiblingIndex)
            {
                SaveSiblingIndex();
            }
        }

        private Transform GetFogTransform()
        {
            return GameEntry.Instance.tutorial.FogObject.transform;
        }
    }
}

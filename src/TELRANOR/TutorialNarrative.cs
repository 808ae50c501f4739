/*
 * Drives the single shared guide overlay used by tutorial stages: a root that can be shown or
 * hidden, a guide with a text bubble, a rotatable pointer and a continue button. SetFromInstance
 * copies a TutorialNarrativeInstance's settings onto these objects and remembers that instance.
 * LateUpdate then keeps the pointer on the instance's followed transform every frame.
 * SetToInstance works the other way, writing the overlay's current layout back into an instance as
 * starting values.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;

namespace TELRANOR
{
    // Synchronize with Narrative Object
    public class TutorialNarrative : MonoBehaviour
    {
        [Header("Objects")]
        [SerializeField] private GameObject rootObject;
        [SerializeField] private GameObject pointerObject;
        [SerializeField] private GameObject guideObject;
        [SerializeField] private RectTransform bubbleObject;
        [SerializeField] private Text narrativeText;
        [SerializeField] private GameObject continueButton;

        /// <summary>
        /// Last instance applied by SetFromInstance. It stays null until the first call, and while
        /// it is null LateUpdate does nothing.
        /// </summary>
        private TutorialNarrativeInstance currentNarrativeInstance;

        [Header("Events")]
        [SerializeField] private UnityEvent onSetFromInstance = new UnityEvent();

        /// <summary>
        /// Only the root is toggled, so the child states set by SetFromInstance survive a hide and
        /// show.
        /// </summary>
        public void SetActive(bool isActive)
        {
            rootObject.SetActive(isActive);
        }

        public void SetFromInstance(TutorialNarrativeInstance narrativeInstance)
        {
            // Guide and bubble share the useNarrativeText flag. When it is false, the text, guide
            // position and bubble size keep whatever the previous instance set.
            guideObject.SetActive(narrativeInstance.useNarrativeText);
            bubbleObject.gameObject.SetActive(narrativeInstance.useNarrativeText);

            if (narrativeInstance.useNarrativeText)
            {
                narrativeText.text = GetFinalNarrativeText(narrativeInstance);
                guideObject.transform.localPosition = narrativeInstance.guidePosition;

                bubbleObject.SetSize(narrativeInstance.bubbleSize);
            }

            pointerObject.SetActive(narrativeInstance.usePointer);
            if (narrativeInstance.usePointer)
            {
                // With no followed transform, the pointer sits at the fixed local position.
                // Rotation is applied about z in both branches; for example, a pointerRotation of
                // 90 turns the pointer a quarter turn.
                if (narrativeInstance.followingTransform == null)
                {
                    pointerObject.transform.localPosition = narrativeInstance.pointerPosition;
                    pointerObject.transform.localRotation = Quaternion.Euler(0f, 0f, narrativeInstance.pointerRotation);
                }
                else
                {
                    // Following copies the world position, so the pointer lands over the target
                    // whatever its parent. LateUpdate repeats this each frame.
                    PointerFollowTransform(narrativeInstance.followingTransform);
                    pointerObject.transform.localRotation = Quaternion.Euler(0f, 0f, narrativeInstance.pointerRotation);
                }
            }

            continueButton.gameObject.SetActive(narrativeInstance.showContinueButton);

            currentNarrativeInstance = narrativeInstance;
        }

        /// <summary>
        /// Turns text and pointer on, takes the guide position, bubble size and pointer position
        /// from the overlay, resets the text to a placeholder and the rotation to 0, then raises
        /// onSetFromInstance. It leaves followingTransform and currentNarrativeInstance unchanged.
        /// </summary>
        public void SetToInstance(TutorialNarrativeInstance narrativeInstance)
        {
            narrativeInstance.useNarrativeText = true;
            narrativeInstance.narrativeText = "Narrative text";
            narrativeInstance.guidePosition = guideObject.transform.localPosition;
            narrativeInstance.bubbleSize = bubbleObject.rect.size;

            narrativeInstance.usePointer = true;
            narrativeInstance.pointerPosition = pointerObject.transform.localPosition;
            narrativeInstance.pointerRotation = 0f;

            onSetFromInstance.Invoke();
        }

        /// <summary>
        /// LateUpdate runs after every Update, so a target moved this frame is already at its new
        /// place when the pointer follows it.
        /// </summary>
        public void LateUpdate()
        {
            if (currentNarrativeInstance == null)
            {
                return;
            }

            if (currentNarrativeInstance.followingTransform != null)
            {
                PointerFollowTransform(currentNarrativeInstance.followingTransform);
            }
        }

        private string GetFinalNarrativeText(TutorialNarrativeInstance narrativeInstance)
        {
            // Outside play mode the raw text is returned, so GameEntry, which only the play-mode
            // branch uses, is never touched there.
            if (!Application.isPlaying)
            {
                return narrativeInstance.narrativeText;
            }
            else
            {
                return narrativeInstance.useDynamicText 
                ? GameEntry.Instance.dynamicTextProcessor.GetFinalString(narrativeInstance.narrativeText)
                : narrativeInstance.narrativeText;
            }
        }

        private void PointerFollowTransform(Transform followingTransform)
        {
            pointerObject.transform.position = followingTransform.position;
        }
    }
}

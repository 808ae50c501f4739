/*
 * Holds one stage's narrative settings, which TutorialNarrative reads in SetFromInstance: guide
 * and pointer positions, bubble size, text with optional dynamic processing, and continue-button
 * visibility. As a TutorialObject it can also be highlighted and tied to a stage condition.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    [DisallowMultipleComponent]
    [ExecuteInEditMode]
    public class TutorialNarrativeInstance : TutorialObject
    {
        [Header("TutorialNarrative")]

        public Vector2 guidePosition; // Anchored position

        [Space]
        public bool showContinueButton;
        
        [Space]
        public bool useNarrativeText;
        public Vector2 bubbleSize;
        public bool useDynamicText;
        [Multiline] public string narrativeText;

        [Header("Pointer")]
        public bool usePointer;
        /// <summary>
        /// When set, pointerPosition is ignored and the pointer tracks this transform's world
        /// position.
        /// </summary>
        public Transform followingTransform;
        public Vector2 pointerPosition; // Anchored position
        public float pointerRotation;

        [Header("Events")]
        [SerializeField] private UnityEvent onTapOnFog = new UnityEvent();

        public UnityEvent OnTappedOnFog { get => onTapOnFog; private set => onTapOnFog = value; }
    }
}

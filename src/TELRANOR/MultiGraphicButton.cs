using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// A Button that applies its colour tint to targetGraphic and also to a list of extra graphics,
    /// so several images react together to normal, highlighted, pressed and disabled states.
    /// </summary>
    public class MultiGraphicButton : Button, IMultiGraphicTransition
    {
        [Header("MultiGraphicToggle")]
        [SerializeField]
        private List<Graphic> additionalTargetGraphics = new List<Graphic>();

        /// <summary>
        /// The lazy creation means callers and the tween loop never get a null list, even if
        /// serialization left the field empty.
        /// </summary>
        public List<Graphic> AdditionalTargetGraphics
        {
            get
            {
                if (additionalTargetGraphics == null)
                {
                    additionalTargetGraphics = new List<Graphic>();
                }
                return additionalTargetGraphics;
            }
        }


        /// <summary>
        /// Picks the tint for the state from the ColorBlock, scales it by colorMultiplier and fades
        /// every graphic to it.
        /// </summary>
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.ColorTint)
            {
                // Fall back to default
                base.DoStateTransition(state, instant);
                return;
            }

            Color targetColor;
            switch (state)
            {
                case SelectionState.Normal:
                    targetColor = colors.normalColor;
                    break;
                case SelectionState.Highlighted:
                    targetColor = colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    targetColor = colors.pressedColor;
                    break;
                case SelectionState.Disabled:
                    targetColor = colors.disabledColor;
                    break;
                // Any state not listed above gets black.
                default:
                    targetColor = Color.black;
                    break;
            }

            // The multiply acts on each channel, alpha included: highlightedColor (0.8, 0.8, 0.8,
            // 1) with multiplier 1.5 gives (1.2, 1.2, 1.2, 1.5).
            StartColorTween(targetColor * colors.colorMultiplier, instant);
        }

        /// <summary>
        /// The main graphic goes first, then each extra graphic in list order; they all share one
        /// target and duration.
        /// </summary>
        private void StartColorTween(Color targetColor, bool instant)
        {
            StartColorTween(this.targetGraphic, targetColor, instant);
            for (int i = 0; i < AdditionalTargetGraphics.Count; i++)
            {
                StartColorTween(AdditionalTargetGraphics[i], targetColor, instant);
            }
        }

        private void StartColorTween(Graphic graphic, Color targetColor, bool instant)
        {
            // Empty slots in the list or an unset targetGraphic are skipped.
            if (graphic == null)
            {
                return;
            }

            // An instant change uses zero duration; otherwise fadeDuration is used, ignoring time
            // scale, and alpha is faded too.
            graphic.CrossFadeColor(targetColor, instant ? 0.0f : colors.fadeDuration, true, true);
        }
    }
}

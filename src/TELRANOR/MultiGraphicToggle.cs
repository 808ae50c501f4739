using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// A Toggle that copies its state tint onto targetGraphic and onto every graphic in an extra
    /// list, so a compound toggle changes colour as one. The toggle's checkmark handling is
    /// unchanged.
    /// </summary>
    public class MultiGraphicToggle : Toggle , IMultiGraphicTransition
    {
        [Header("MultiGraphicToggle")]
        [SerializeField]
        private List<Graphic> additionalTargetGraphics = new List<Graphic>();

        /// <summary>
        /// Replaces a null list with an empty one, so the tween loop can always read Count.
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
        /// Maps the selection state to its ColorBlock entry, applies colorMultiplier and
        /// cross-fades the main graphic and the extra graphics to the result.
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
                // Black is used for any state the switch does not name.
                default:
                    targetColor = Color.black;
                    break;
            }

            // Scaling works channel by channel: pressedColor (0.6, 0.6, 0.6, 1) times 2 becomes
            // (1.2, 1.2, 1.2, 2).
            StartColorTween(targetColor * colors.colorMultiplier, instant);
        }

        /// <summary>
        /// targetGraphic is tinted first, then the extras in index order, all toward the same
        /// colour.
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
            // A null targetGraphic or list entry is simply ignored.
            if (graphic == null)
            {
                return;
            }

            // A fade duration of zero makes the change instant; the fade runs on unscaled time and
            // includes alpha.
            graphic.CrossFadeColor(targetColor, instant ? 0.0f : colors.fadeDuration, true, true);
        }
    }

}

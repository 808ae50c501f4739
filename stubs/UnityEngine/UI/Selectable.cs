// Stands in for the Unity UI: Selectable (interactable state and colour-tint transitions) and Button.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        [SerializeField] Color m_NormalColor, m_HighlightedColor, m_PressedColor, m_DisabledColor;
        [SerializeField] float m_ColorMultiplier, m_FadeDuration;
        public Color normalColor { get => m_NormalColor; set => m_NormalColor = value; }
        public Color highlightedColor { get => m_HighlightedColor; set => m_HighlightedColor = value; }
        public Color pressedColor { get => m_PressedColor; set => m_PressedColor = value; }
        public Color disabledColor { get => m_DisabledColor; set => m_DisabledColor = value; }
        public float colorMultiplier { get => m_ColorMultiplier; set => m_ColorMultiplier = value; }
        public float fadeDuration { get => m_FadeDuration; set => m_FadeDuration = value; }
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f,
        };
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

        [SerializeField] Transition m_Transition = Transition.ColorTint;
        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] Graphic m_TargetGraphic;
        [SerializeField] bool m_Interactable = true;

        public Transition transition { get => m_Transition; set { m_Transition = value; Refresh(); } }
        public ColorBlock colors { get => m_Colors; set { m_Colors = value; Refresh(); } }
        public Graphic targetGraphic { get => m_TargetGraphic; set { m_TargetGraphic = value; Refresh(); } }
        public bool interactable { get => m_Interactable; set { if (m_Interactable == value) return; m_Interactable = value; Refresh(); } }

        // Interactable unless switched off here.
        public virtual bool IsInteractable() => m_Interactable;

        /// <summary>
        /// Unity also gives Highlighted and Selected states from hover and selection, and its
        /// IsInteractable also needs each parent CanvasGroup to allow interaction; here the resting
        /// state is only Normal or Disabled, and no CanvasGroup is checked.
        /// </summary>
        SelectionState CurrentState => IsInteractable() ? SelectionState.Normal : SelectionState.Disabled;
        void Refresh() { if (IsActive()) DoStateTransition(CurrentState, false); }

        protected override void OnEnable() { base.OnEnable(); DoStateTransition(CurrentState, true); }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (m_Transition != Transition.ColorTint || m_TargetGraphic == null) return;
            var c = state == SelectionState.Normal ? m_Colors.normalColor : state == SelectionState.Highlighted ? m_Colors.highlightedColor
                : state == SelectionState.Pressed ? m_Colors.pressedColor : m_Colors.disabledColor;
            m_TargetGraphic.CrossFadeColor(c * m_Colors.colorMultiplier, instant ? 0 : m_Colors.fadeDuration, true, true);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { if (IsActive() && IsInteractable()) DoStateTransition(SelectionState.Pressed, false); }
        public virtual void OnPointerUp(PointerEventData eventData) { if (IsActive()) DoStateTransition(CurrentState, false); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>
        /// Unity's Button ignores clicks of any button but the left one; this stub ignores the
        /// event data and counts any click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }
}

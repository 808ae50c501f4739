// Stands in for the Unity UI: Toggle (isOn raises onValueChanged when it changes) and ToggleGroup (one toggle on at a time).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group != null && IsActive()) Join();
            }
        }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // In a group that may not be left empty, the only toggle on stays on.
                if (!value && m_Group != null && IsActive() && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) value = true;
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null && IsActive()) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        void Join()
        {
            if (!m_Group.toggles.Contains(this)) m_Group.toggles.Add(this);
            if (m_IsOn) m_Group.NotifyToggleOn(this);
        }

        protected override void OnEnable() { base.OnEnable(); if (m_Group != null) Join(); }
        protected override void OnDisable() { if (m_Group != null) m_Group.toggles.Remove(this); base.OnDisable(); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    /// <summary>
    /// Unity's ToggleGroup turns its first toggle on at start when none is on and switching off is
    /// not allowed; this stub never does, so a group can begin with none on.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }
        internal bool AnyOtherOn(Toggle toggle) => toggles.Exists(t => t != toggle && t.isOn);

        // Turns every other toggle of the group off.
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
                if (t != toggle && t.isOn) t.isOn = false;
        }
    }
}

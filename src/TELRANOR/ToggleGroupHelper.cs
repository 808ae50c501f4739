/*
 * Turns a toggle on and notifies the serialized ToggleGroup, swallowing any ArgumentException the
 * notification raises; Reset takes the group from this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class ToggleGroupHelper : MonoBehaviour
    {
        [SerializeField]
        private ToggleGroup toggleGroup = null;

        public void Reset()
        {
            toggleGroup = GetComponent<ToggleGroup>();
        }

        public void TryNotifyToggleOn(Toggle toggle)
        {
            try
            {
                // The toggle stays on even if notifying throws.
                toggle.isOn = true;
                toggleGroup.NotifyToggleOn(toggle);
            }
            catch (ArgumentException)
            {
            }
        }
    }
}

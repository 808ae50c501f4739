/*
 * Sets a target toggle to a value and every other peer toggle to the opposite; Reset gathers peers
 * under the parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class SetToggleValueInGroup : MonoBehaviour
    {
        [SerializeField]
        private Toggle targetToggle = null;

        [SerializeField]
        private List<Toggle> peerToggles = new List<Toggle>();

        public bool IsOn
        {
            set
            {
                foreach (var toggle in peerToggles)
                {
                    // The target changes only if it is also in the peer list.
                    toggle.isOn = toggle == targetToggle ? value : !value;
                }
            }
        }

        public void Reset()
        {
            peerToggles = new List<Toggle>(transform.parent.GetComponentsInChildren<Toggle>(true));
        }
    }
}

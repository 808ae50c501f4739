/*
 * Exposes Enable and Disable as public calls that each dispatch their own event list, set in the
 * inspector, so either change of state can trigger any set of listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRADEX.Core.Architecture;

namespace TELRANOR
{
    public class ButtonActivationDelegator : MonoBehaviour
    {
        [SerializeField]
        private OrderedEventDispatcher onEnable = new OrderedEventDispatcher();

        [SerializeField]
        private OrderedEventDispatcher onDisable = new OrderedEventDispatcher();

        public void Enable()
        {
            onEnable.Dispatch();
        }

        public void Disable()
        {
            onDisable.Dispatch();
        }
    }
}

/*
 * Fires an inspector event from Awake, from OnEnable, or from both, depending on two serialized
 * flags.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class PlatformEvents : MonoBehaviour
    {
        [SerializeField] private bool triggerOnEnable = false;
        [SerializeField] private bool triggerOnAwake  = true;

        [Space]
        [SerializeField] private UnityEvent onIOS     = new UnityEvent();
        [SerializeField] private UnityEvent onAndroid = new UnityEvent();
        [SerializeField] private UnityEvent onDefault = new UnityEvent();

        public void Awake()
        {
            if (triggerOnAwake)
            {
                Trigger();
            }
        }

        public void OnEnable()
        {
            if (triggerOnEnable)
            {
                Trigger();
            }
        }

        /// <summary>
        /// Invokes onAndroid. With both flags set, it runs twice when the object first becomes
        /// active, because Unity calls Awake and then OnEnable.
        /// </summary>
        public void Trigger()
        {
            onAndroid.Invoke();
        }
    }
}

/*
 * Base for components whose Check evaluates a subclass-defined condition and invokes either the
 * onTrue or the onFalse UnityEvent set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public abstract class Conditioner : MonoBehaviour
    {
        protected abstract bool GetValue();

        [Header("Conditioner")]
        [SerializeField]
        UnityEvent onTrue = new UnityEvent();
        [SerializeField]
        UnityEvent onFalse = new UnityEvent();

        public void Check()
        {
            if (GetValue()) {
                onTrue.Invoke();
            } else {
                onFalse.Invoke();
            }
        }
    }

}

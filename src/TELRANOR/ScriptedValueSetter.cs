/*
 * Base for animated components that map progress t linearly between a serialized start and finish
 * value.
 */
using UnityEngine;

namespace TELRANOR
{
    public abstract class ScriptedValueSetter : MonoBehaviour
    {
        [Header("ScriptedValueSetter")]
        [SerializeField] protected float startValue;
        [SerializeField] protected float finishValue;

        public abstract void SetValueAt(float t);

        protected float GetValueAt(float t)
        {
            // Lerp clamps t to 0–1; start 2, finish 6, t 0.25 gives 3.
            return Mathf.Lerp(startValue, finishValue, t);
        }
    }
}

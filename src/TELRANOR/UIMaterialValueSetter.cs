/*
 * Writes a float shader property on a UI Graphic's material, either lerped from start to finish by
 * progress or set to a fixed preset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class UIMaterialValueSetter : ScriptedValueSetter
    {
        [Header("UIMaterialValueSetter")]
        [SerializeField] Graphic graphic;
        [SerializeField] string property;

        [Space]

        [SerializeField] float presetValue;

        public void SetToPreset()
        {
            graphic.material.SetFloat(property, presetValue);
        }

        public override void SetValueAt(float t)
        {
            graphic.material.SetFloat(property, Mathf.Lerp(startValue, finishValue, t));
        }

        /// <summary>
        /// Unity calls Reset in the editor and fills graphic from a Graphic on this object.
        /// </summary>
        public void Reset()
        {
            graphic = GetComponent<Graphic>();
        }
    }
}

/*
 * Holds a float range that yields a fresh random value on every implicit conversion, and can pin
 * one draw for reuse.
 */
using System;
using UnityEngine;

namespace FMod
{
    [Serializable]
    public struct RandomFloat
    {
        [SerializeField]
        private float minValue;

        [SerializeField]
        private float maxValue;

        public float PinnedValue { get; private set; }
        public void PinAValue () 
        {
            // Assigning this runs the conversion and draws a new value. Because this is a struct,
            // pinning on a copy leaves the original unpinned.
            PinnedValue = this;
        }

        public float MinValue { get => minValue; private set => minValue = value; }
        public float MaxValue { get => maxValue; private set => maxValue = value; }

        public static implicit operator float(RandomFloat randomFloat)
        {
            return UnityEngine.Random.Range(randomFloat.MinValue, randomFloat.MaxValue);
        }
    }
}

/*
 * Holds an int range that yields a fresh random value on every implicit conversion, and can pin
 * one draw for reuse.
 */
using System;
using UnityEngine;

namespace FMod
{
    [Serializable]
    public struct RandomInt
    {
        [SerializeField]
        private int minValue;

        [SerializeField]
        private int maxValue;

        public int PinnedValue { get; private set; }
        public void PinAValue () 
        {
            PinnedValue = this;
        }

        public int MaxValue { get => maxValue; private set => maxValue = value; }
        public int MinValue { get => minValue; private set => minValue = value; }

        public static implicit operator int(RandomInt randomInt)
        {
            // The integer Range excludes the maximum, so min 2 and max 5 give 2, 3 or 4. Equal
            // bounds return that bound.
            return UnityEngine.Random.Range(randomInt.MinValue, randomInt.MaxValue);
        }
    }
}

using System;
using UnityEngine;
using FMod;

namespace TELRANOR
{
    /// <summary>
    /// A random int range with a weight for Weighter.PickOne. Each read of Value draws anew from the
    /// range, min included and max excluded as in RandomInt; equal bounds give that bound.
    /// </summary>
    [Serializable]
    public struct IntegerRange : IWeighted
    {
        [SerializeField]
        private RandomInt range;

        [SerializeField]
        private float weight;

        public int Value { get { return range; } }
        public float Weight { get { return weight; } }
    }
}

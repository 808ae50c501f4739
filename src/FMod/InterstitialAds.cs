using System;
using UnityEngine;

namespace FMod
{
    public abstract class InterstitialAds : MonoBehaviour
    {
        public abstract bool IsAvailable { get; }
        public abstract void Show(Action onClosedCallback = null);
    }
}

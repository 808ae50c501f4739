/*
 * Shows a coin change effect for every change reported by the static PlayerData.OnCoinsChanged
 * event.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CoinsChangeEffectController : MonoBehaviour
    {
        [SerializeField]
        private CoinsChangeEffect coinsChangeEffect;

        public void Awake()
        {
            PlayerData.OnCoinsChanged += Data_OnCoinsChanged;
        }

        public void OnDestroy()
        {
            // Unsubscribing here stops the static event from calling into a destroyed object.
            PlayerData.OnCoinsChanged -= Data_OnCoinsChanged;
        }

        private void Data_OnCoinsChanged(double changeAmount)
        {
            coinsChangeEffect.ShowChange(changeAmount);
        }
    }
}

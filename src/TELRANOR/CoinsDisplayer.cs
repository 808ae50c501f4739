/*
 * Shows the player's coin total, read from player data cached in Awake. GetString formats it
 * through NumberHelper, using the reduced form when reduced is set and the full form otherwise,
 * and passes showCurrency through to either one.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
    public class CoinsDisplayer : ValueDisplayer<double>
    {
        [SerializeField]
        private bool showCurrency = false;

        [SerializeField]
        private bool reduced = false;

        private PlayerData playerData;

        public void Awake()
        {
            playerData = GameEntry.Instance.playerDataObject.Data;
        }

        protected override double GetCurrentValue()
        {
            return playerData.Coins;
        }

        protected override string GetString(double value)
        {
            if (reduced)
            {
                return NumberHelper.ToPrettyReducedCoins(value, showCurrency);
            }

            return NumberHelper.ToPrettyCoins(value, showCurrency);
        }
    }
}

/*
 * Serializable main save data: coins, cat inventory, sort settings, last save time and mails.
 * Coins change only through AddCoins and TrySpendCoins. These raise the static OnCoinsChanged with
 * the signed change and mark the player data object dirty. Init runs after loading and repairs
 * null lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public class PlayerData
    {
        [SerializeField] private double coins;
        public double Coins
        {
            get
            {
                return coins;
            }
            // The event fires only on a real change: 100 → 70 raises -30, and setting the same
            // value raises nothing.
            private set
            {
                double previousCoins = coins;
                coins = value;

                double deltaCoins = coins - previousCoins;

                if (deltaCoins != 0)
                {
                    OnCoinsChanged(deltaCoins);
                }
            }
        }

        [field: System.NonSerialized]
        public static event System.Action<double> OnCoinsChanged = (a) => { };

        [Space]
        public int nextCatId;

        public CatListSorting.SortMode catSortMode;
        public int catSortOrder = 1;

        public bool isCatsSorted;

        [Header("Inventory")]
        public List<CatData> catsData = new List<CatData>();

        [Header("Idle Data")]
        [SerializeField] private long lastTimeSaved = -99;
        public long LastTimeSaved
        {
            get
            {
                return lastTimeSaved;
            }
            set
            {
                lastTimeSaved = value;
            }
        }

        [Header("Email")]
        public List<MailData> mails = new List<MailData>();

        #region Methods

        public void Init()
        {
            CorrectData();
            BuildDictionaries();
        }

        private void CorrectData()
        {
            CorrectEmptyList();
        }

        private void CorrectEmptyList()
        {   
            ListHelper.CorrectNullList(ref catsData);
            ListHelper.CorrectNullList(ref mails);
        }

        private void BuildDictionaries()
        {

        }

        public void AddCoins(double amount)
        {
            Coins += amount;
            GameEntry.Instance.playerDataObject.SetDirty();
        }

        public bool TrySpendCoins(double amount)
        {
            // Spending the exact balance is allowed: with 50 coins, spending 50 leaves 0, while
            // spending 50.01 returns false and changes nothing.
            if (amount <= Coins)
            {
                Coins -= amount;
                GameEntry.Instance.playerDataObject.SetDirty();
                return true;
            }

            return false;
        }

        #endregion
    }
}

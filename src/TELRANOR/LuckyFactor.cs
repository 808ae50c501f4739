/*
 * Derives six per-tier weights from a chosen lucky rarity. Each weight takes a value from the game
 * settings when LuckyRarity is at or above that tier's enum value, and 0 otherwise. Settings are
 * read lazily: the first access to any property runs Init, which caches GameSettingCommon and
 * computes the weights. Setting LuckyRarity recomputes them.
 */
using UnityEngine;
using UnityEngine.Events;


namespace TELRANOR
{
    public class LuckyFactor : MonoBehaviour
    {
        private CatRarity luckyRarity;

        private float luckyWeightA;
        private float luckyWeightB;
        private float luckyWeightC;
        private float luckyWeightD;
        private float luckyWeightE;
        private float luckyWeightF;

        /// <summary>
        /// Stays false until Init runs; every property accessor checks it before reading or
        /// writing.
        /// </summary>
        private bool inited;

        private GameSettingCommon gameSettingCommon;

        public CatRarity LuckyRarity
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyRarity;
            }

            set
            {
                // Init must run first so gameSettingCommon is set before CalculateLuckyWeights
                // uses it. On the first set, the weights are therefore computed twice: once for
                // the old rarity and once for the new one.
                if (!inited)
                {
                    Init();
                }

                luckyRarity = value;
                CalculateLuckyWeights();
            }
        }

        public float LuckyWeightA
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightA;
            }

            private set
            {
                luckyWeightA = value;
            }
        }

        public float LuckyWeightB
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightB;
            }

            private set
            {
                luckyWeightB = value;
            }
        }

        public float LuckyWeightC
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightC;
            }

            private set
            {
                luckyWeightC = value;
            }
        }

        public float LuckyWeightD
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightD;
            }

            private set
            {
                luckyWeightD = value;
            }
        }

        public float LuckyWeightE
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightE;
            }

            private set
            {
                luckyWeightE = value;
            }
        }

        public float LuckyWeightF
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return luckyWeightF;
            }

            private set
            {
                luckyWeightF = value;
            }
        }


        /// <summary>
        /// Because Init is public, calling it again re-reads the settings from GameEntry.Instance
        /// and recomputes the weights for the current rarity. GameEntry.Instance must exist
        /// whenever it runs.
        /// </summary>
        public void Init()
        {
            gameSettingCommon = GameEntry.Instance.gameSettingCommon;
            CalculateLuckyWeights();
            inited = true;
        }

        private void CalculateLuckyWeights()
        {
            // The comparison uses CatRarity's underlying order, so a tier's weight is zero
            // whenever luckyRarity's value is below that tier.
            LuckyWeightA = (luckyRarity >= CatRarity.A ? gameSettingCommon.rarityWeightA : 0);
            LuckyWeightB = (luckyRarity >= CatRarity.B ? gameSettingCommon.rarityWeightA : 0);
            LuckyWeightC = (luckyRarity >= CatRarity.C ? gameSettingCommon.rarityWeightA : 0);
            LuckyWeightD = (luckyRarity >= CatRarity.D ? gameSettingCommon.rarityWeightA : 0);
            LuckyWeightE = (luckyRarity >= CatRarity.E ? gameSettingCommon.rarityWeightA : 0);
            LuckyWeightF = (luckyRarity >= CatRarity.F ? gameSettingCommon.rarityWeightA : 0);
        }
    }
}

/*
 * Styles rarity visuals from the common game settings: name text and its colour, icon sprite and
 * text outline colour. The CatData overload forwards the cat's rarity, and the CatRarity overload
 * can be called directly; each target is optional and is skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatRarityDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        private Text rarityNameText;
        [SerializeField]
        private Image rarityIcon;

        [SerializeField]
        private Shadow textOutline;

        [SerializeField]
        private bool isUpper;

        [Header("Test")]
        [SerializeField]
        private CatRarity testRarity;

        public override void SetData(CatData catData)
        {
            SetData(catData.rarity);
        }

        public void SetData(CatRarity catRarity)
        {
            var gameSetting = GameEntry.Instance.gameSettingCommon;
            if (rarityNameText != null)
            {
                // isUpper is passed to GetRarityName as its second argument.
                rarityNameText.text = gameSetting.GetRarityName(catRarity, isUpper);
                rarityNameText.color = GameEntry.Instance.gameSettingCommon.GetRarityColor(catRarity);
            }

            if (rarityIcon != null)
            {
                rarityIcon.sprite = gameSetting.GetRaritySprite(catRarity);
            }

            if (textOutline != null)
            {
                textOutline.effectColor = gameSetting.GetRarityTextOutlineColor(catRarity);
            }
        }
    }
}

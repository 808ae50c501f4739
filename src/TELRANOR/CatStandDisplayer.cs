/*
 * Shows the stand sprite that the common game settings assign to a cat's rarity.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatStandDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        private Image image;

        public override void SetData(CatData catData)
        {
            image.sprite = GameEntry.Instance.gameSettingCommon.GetCatStand(catData.rarity);
        }
    }
}

/*
 * Shows a cat's cost as coin text from NumberHelper.ToPrettyCoins with truncation turned on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatCostDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        FormatedText formatedText;

        public override void SetData(CatData catData)
        {
            formatedText.SetText(NumberHelper.ToPrettyCoins(catData.cost, truncateToNiceLoking: true));
        }
    }
}

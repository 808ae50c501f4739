/*
 * Writes a cat's Id into a Text, formatted by NumberHelper.ToCatIdString.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatIdDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        private Text text;

        public override void SetData(CatData catData)
        {
            text.text = NumberHelper.ToCatIdString(catData.Id);
        }
    }
}

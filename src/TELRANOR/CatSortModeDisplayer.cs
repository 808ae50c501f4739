/*
 * Shows the player's current cat sort mode as a readable label on the attached FormatedText.
 * GetCurrentValue reads the mode from player data cached in Awake, and DisplayValue turns it into
 * text through CatListSorting.ToFriendlyString.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
    [RequireComponent(typeof(FormatedText))]
    public class CatSortModeDisplayer : ValueDisplayer<CatListSorting.SortMode>
    {
        [Header("CatSortModeDisplayer")]
        [SerializeField][HideInInspector]
        private FormatedText formatedText;

        private PlayerData playerData;

        public void Awake()
        {
            playerData = GameEntry.Instance.playerDataObject.Data;
        }

        public override void Reset()
        {
            base.Reset();
            // RequireComponent guarantees a FormatedText on this object, so Reset can fill the
            // hidden field in the editor.
            formatedText = GetComponent<FormatedText>();
        }

        protected override CatListSorting.SortMode GetCurrentValue()
        {
            return playerData.catSortMode;
        }

        protected override void DisplayValue(CatListSorting.SortMode currentValue)
        {
            formatedText.SetText(CatListSorting.ToFriendlyString(currentValue));
        }
    }
}

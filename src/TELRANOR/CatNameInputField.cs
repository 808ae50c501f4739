/*
 * Lets the player rename a cat through an InputField. SetData shows the cat's name and listens for
 * the end of an edit. OnUserChangedCatName trims the input and stores a non-empty, different name,
 * optionally marks player data dirty, counts it toward the NameCat quest criterion and logs it;
 * any other input restores the stored name.
 */
using FMod;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    [RequireComponent(typeof(InputField))]
    public class CatNameInputField : CatComponentDisplayer
    {
        [HideInNormalInspector]
        [SerializeField]
        private InputField inputField;
        private CatData catData;

        [SerializeField]
        private bool setPlayerDataDirty = true;

        public void Awake()
        {
            // Names are capped at 18 characters by the field itself.
            inputField.characterLimit = 18;
        }

        public override void SetData(CatData catData)
        {
            this.catData = catData;

            inputField.onEndEdit.RemoveAllListeners();
            inputField.text = catData.Name;
            inputField.onEndEdit.AddListener(OnUserChangedCatName);
        }

        public void ClearData()
        {
            catData = null;
            inputField.onEndEdit.RemoveAllListeners();
            inputField.text = string.Empty;
        }

        public void EnableIfNotLegendary()
        {
            // The field is interactable for every rarity except CatRarity.F; SetData must have run
            // first so catData is set.
            if (catData.rarity != CatRarity.F)
            {
                inputField.interactable = true;
            }
            else
            {
                inputField.interactable = false;
            }
        }

        public void Reset()
        {
            inputField = GetComponent<InputField>();
        }

        private void OnUserChangedCatName(string newName)
        {
            newName = newName.Trim();

            if (!string.IsNullOrEmpty(newName)
                && catData.Name != newName)
            {
                catData.Name = newName;

                if (setPlayerDataDirty)
                {
                    GameEntry.Instance.playerDataObject.SetDirty();
                }

                GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.NameCat, 1);

                Analytics.LogEvent("ChangedName", 1f, null);
            }
            else
            {
                // Example: input of spaces, then Tom, then a space trims to Tom; if the cat is
                // already named Tom, or the input was only spaces, the field goes back to showing
                // the stored name.
                inputField.text = catData.Name;
            }
        }
    }
}

/*
 * Shows a cat's name in a legacy Text, a TextMeshPro label, or both, whichever are assigned.
 * SetData moves the OnDataChanged subscription from the previous cat to the new one, so a later
 * rename of the shown cat refreshes the label while changes to the old cat no longer reach it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatNameDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        private Text text;

        [SerializeField]
        private TextMeshProUGUI textMeshProUGUI;

        private CatData currentCatData;

        public void Reset()
        {
            text = GetComponent<Text>();
            textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        }

        public override void SetData(CatData catData)
        {
            //Unsubscibe from last CatData
            if (currentCatData != null)
            {
                currentCatData.OnDataChanged -= CurrentCatData_OnDataChanged;
            }

            currentCatData = catData;

            SetCatName(currentCatData.Name);

            currentCatData.OnDataChanged += CurrentCatData_OnDataChanged;
        }

        public void OnDestroy()
        {
            if (currentCatData != null)
            {
                currentCatData.OnDataChanged -= CurrentCatData_OnDataChanged;
            }
        }

        private void CurrentCatData_OnDataChanged()
        {
            SetCatName(currentCatData.Name);
        }

        private void SetCatName(string name)
        {
            // Either label may be unassigned; each assigned one receives the same name.
            if(text != null)
            {
                text.text = name;
            }

            if (textMeshProUGUI != null)
            {
                textMeshProUGUI.text = name;
            }
        }
    }
}

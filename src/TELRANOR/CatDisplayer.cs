/*
 * Shows a cat by switching between a normal view and a placeholder view and handing the same
 * CatData to every child displayer. Because it is itself a CatComponentDisplayer, displayers can
 * be nested inside one another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// Отображает кота на UI: имя, картинку, цену и т.д.
    /// Состоит из CatComponentDisplayer
    /// </summary>
    public class CatDisplayer : CatComponentDisplayer
    {
        [SerializeField]
        GameObject normalDisplayObject;

        [SerializeField]
        GameObject nullDisplayObject;

        [SerializeField]
        List<CatComponentDisplayer> catComponentDisplayers;

        public override void SetData(CatData catData)
        {
            // A null cat shows the placeholder and skips the children, so they keep the last cat
            // they were given.
            if (catData != null) {
                // Either view object may be left unassigned; each is null-checked.
                if (normalDisplayObject != null) {
                    normalDisplayObject.gameObject.SetActive(true);
                }
                if (nullDisplayObject != null) {
                    nullDisplayObject.gameObject.SetActive(false);
                }

                foreach (var item in catComponentDisplayers) {
                    item.SetData(catData);
                }
            } else {
                if (normalDisplayObject != null) {
                    normalDisplayObject.gameObject.SetActive(false);
                }
                if (nullDisplayObject != null) {
                    nullDisplayObject.gameObject.SetActive(true);
                }
            }
        }

        public void Reset()
        {
        }
    }
}

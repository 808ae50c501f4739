/*
 * Set makes the assigned graphic the button's targetGraphic, which the button's transitions act on
 * from then on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class SetButtonGraphic : MonoBehaviour
    {
        [SerializeField]
        private Button button;

        [SerializeField]
        private Graphic graphic;

        public void Set()
        {
            button.targetGraphic = graphic;
        }
    }
}

/*
 * Sets the required Graphic's color to one of two inspector colors. Both switches are also offered
 * on the component's context menu.
 */
namespace TELRANOR
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Graphic))]
    public class UIColorSwitcher : MonoBehaviour
    {
        [SerializeField, HideInInspector] private Graphic graphic;
        [SerializeField] private Color color_0 = Color.white;
        [SerializeField] private Color color_1 = Color.white;

        [ContextMenu("SwitchToColor_0")]
        public void SwitchToColor_0()
        {
            graphic.color = color_0; 
        }

        [ContextMenu("SwitchToColor_1")]
        public void SwitchToColor_1()
        {
            graphic.color = color_1;
        }

        public void Reset()
        {
            // Reset picks up the Graphic and takes its current color as color_0.
            graphic = GetComponent<Graphic>();
            color_0 = graphic.color;
        }
    }
}

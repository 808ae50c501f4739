/*
 * Shows onSprite or offSprite on an Image to match whether the sibling Button is interactable,
 * also in edit mode. OnEnable applies the current state, and LateUpdate reapplies it only when the
 * flag differs from lastState.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    [RequireComponent(typeof(Button))]
    [ExecuteInEditMode]
    public class ButtonActivationSprite : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        private Button button;

        [SerializeField]
        private Image image;

        [SerializeField]
        private Sprite onSprite;

        [SerializeField]
        private Sprite offSprite;

        private bool lastState;

        /// <summary>
        /// Both references come from this object; image stays editable in the inspector, so a
        /// different Image can be assigned afterwards.
        /// </summary>
        public void Reset()
        {
            button = GetComponent<Button>();
            image = GetComponent<Image>();
        }

        public void OnEnable()
        {
            UpdateView();
        }

        public void LateUpdate()
        {
            if (lastState != button.interactable)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// true selects onSprite and false selects offSprite.
        /// </summary>
        public void UpdateView()
        {
            lastState = button.interactable;
            image.sprite = lastState ? onSprite : offSprite;
        }
    }
}

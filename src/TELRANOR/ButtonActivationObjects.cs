/*
 * Keeps exactly one of two objects active to mirror the sibling Button's interactable flag, also
 * in edit mode. OnEnable syncs at once, and LateUpdate redraws only when the flag differs from the
 * cached lastState.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    [RequireComponent(typeof(Button))]
    [ExecuteInEditMode]
    public class ButtonActivationObjects : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        private Button button;

        [SerializeField]
        private GameObject onObject;

        [SerializeField]
        private GameObject offObject;

        private bool lastState;

        /// <summary>
        /// Unity calls Reset when the component is added or reset, which fills the hidden button
        /// field with no inspector input.
        /// </summary>
        public void Reset()
        {
            button = GetComponent<Button>();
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
        /// The flag is cached before the objects are toggled, so the next LateUpdate sees no change
        /// until interactable flips again.
        /// </summary>
        public void UpdateView()
        {
            lastState = button.interactable;
            onObject.SetActive(lastState);
            offObject.SetActive(!lastState);
        }
    }
}

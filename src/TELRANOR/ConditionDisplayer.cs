/*
 * Base for components that show metObject while a subclass condition holds and unmetObject
 * otherwise. Awake draws the starting state, and Update polls IsConditionMet every frame but only
 * toggles the two objects when the result changes.
 */
using UnityEngine;

namespace TELRANOR
{
    public abstract class ConditionDisplayer : MonoBehaviour
    {
        [SerializeField]
        private GameObject metObject;

        [SerializeField]
        private GameObject unmetObject;

        private bool isConditionMet;

        protected abstract bool IsConditionMet();

        public void Awake()
        {
            isConditionMet = IsConditionMet();
            SetView();
        }

        public void Update()
        {
            bool conditionMet = IsConditionMet();
            if (conditionMet != isConditionMet)
            {
                isConditionMet = conditionMet;
                SetView();
            }
        }

        private void SetView()
        {
            metObject.SetActive(isConditionMet);
            unmetObject.SetActive(!isConditionMet);
        }
    }
}

/*
 * Reports a screen name and class to analytics while the object is enabled. When clearScreenOnDisable
 * is set, disabling the object clears the screen for that class.
 */
using UnityEngine;

namespace FMod
{
    public class AnalyticsScreenSetter : MonoBehaviour
    {
        [SerializeField]
        private string screenName;

        [SerializeField]
        private string screenClass = "AppRoot";

        [SerializeField]
        private bool clearScreenOnDisable;

        public void OnEnable ()
        {
            Analytics.SetScreen(screenName, screenClass);
        }

        public void OnDisable ()
        {
            if (clearScreenOnDisable)
            {
                Analytics.ClearScreen(screenClass);
            }
        }
    }
}

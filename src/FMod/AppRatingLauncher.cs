/*
 * Opens the app's rating page when one is known and logs that it was launched.
 */
using UnityEngine;

namespace FMod
{
    public class AppRatingLauncher : MonoBehaviour
    {
        public void Launch ()
        {
            var url = AppInfo.Instance.GetRatingUrl();

            // With a null URL, nothing opens and no event is logged.
            if (url != null)
            {
                Application.OpenURL(url);
                Analytics.LogEvent("LaunchAppRating");
            }
        }
    }
}

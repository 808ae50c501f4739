using UnityEngine;

namespace TELRANOR
{
    public class BadgeNotificationExposureObject : MonoBehaviour
    {
        public BadgeNotification BadgeNotifcation { get; set; }

        public void OnEnable()
        {
            if (BadgeNotifcation != null)
            {
                BadgeNotifcation.UnreadCount = 0;
            }
        }
    }
}

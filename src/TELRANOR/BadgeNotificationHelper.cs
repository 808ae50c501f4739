using System.Collections.Generic;

namespace TELRANOR
{
    public static class BadgeNotificationHelper
    {
        static Dictionary<long, BadgeNotificationData> badgeNotifications;

        static BadgeNotificationHelper()
        {
            InitDictionary();
        }

        static void InitDictionary()
        {
            var lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
            if (lowPlayerData.badgeNotifications == null)
            {
                lowPlayerData.badgeNotifications = new List<BadgeNotificationData>();
            }

            badgeNotifications = ListHelper.ToDictionary<long, BadgeNotificationData>(lowPlayerData.badgeNotifications);
        }

        public static int GetUnreadCount(long id)
        {
            if (badgeNotifications.TryGetValue(id, out BadgeNotificationData possibleBadgeData))
            {
                return possibleBadgeData.unreadCount;
            }
            else
            {
                return 0;
            }
        }

        public static void SetUnreadCount(long id, int unreadCount)
        {
            if (badgeNotifications.TryGetValue(id, out BadgeNotificationData badgeData))
            {
                badgeData.unreadCount = unreadCount;
            }
            else
            {
                badgeData = new BadgeNotificationData(id)
                {
                    unreadCount = unreadCount
                };

                badgeNotifications.Add(id, badgeData);
                GameEntry.Instance.lowPlayerDataObject.Data.badgeNotifications.Add(badgeData);
            }

            GameEntry.Instance.lowPlayerDataObject.SetDirty();
        }
    }
}

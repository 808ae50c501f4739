using System;

namespace TELRANOR
{
    [Serializable]
    public class BadgeNotificationData : IUnique<long>
    {
        public long id;
        public int unreadCount;

        public BadgeNotificationData(long id)
        {
            this.id = id;
        }

        public long Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
    }
}

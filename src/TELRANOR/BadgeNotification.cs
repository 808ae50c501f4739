using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public class BadgeNotification : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Reset count when this object is active")]
        BadgeNotificationExposureObject exposureObject = null;

        public delegate void UnreadCountChangedHandler(int unreadCount);
        public event UnreadCountChangedHandler OnUnreadCountChanged = (int unreadCount) => { };

        int unreadCount;

        [Space]
        [SerializeField]
        BadgeNotification parent = null;
        [SerializeField]
        List<BadgeNotification> children = new List<BadgeNotification>();
        [SerializeField, HideInInspector]
        long id;
        bool inited;

        public int UnreadCount
        {
            get
            {
                if (!inited)
                {
                    Init();
                }

                return unreadCount;
            }

            set
            {
                if (children.Count > 0)
                {
                    throw new Exception();
                }

                unreadCount = exposureObject.gameObject.activeInHierarchy ? 0 : value;

                if (parent != null)
                {
                    parent.UpdateUnreadCount();
                }
                BadgeNotificationHelper.SetUnreadCount(id, unreadCount);

                OnUnreadCountChanged(unreadCount);
            }
        }

        public long Id
        {
            get
            {
                return id;
            }

            private set
            {
                id = value;
            }
        }

        public void Reset()
        {
            Id = DateTime.Now.Ticks;
        }

        public void Awake()
        {
            if (!inited)
            {
                Init();
            }
        }

        void Init()
        {
            if (children.Count == 0)
            {
                exposureObject.BadgeNotifcation = this;
                unreadCount = BadgeNotificationHelper.GetUnreadCount(id);
                if (parent != null)
                {
                    parent.UpdateUnreadCount();
                }
            }
            else
            {
                foreach (var child in children)
                {
                    if (!child.inited)
                    {
                        child.Init();
                    }
                }
            }

            inited = true;
        }

        void UpdateUnreadCount()
        {
            unreadCount = 0;
            foreach (BadgeNotification child in children)
            {
                unreadCount += child.unreadCount;
            }

            if (parent != null)
            {
                parent.UpdateUnreadCount();
            }

            OnUnreadCountChanged(unreadCount);
        }
    }
}

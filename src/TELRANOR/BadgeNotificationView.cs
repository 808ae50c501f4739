using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace TELRANOR
{
    [RequireComponent(typeof(BadgeNotification))]
    public class BadgeNotificationView : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        [FormerlySerializedAs("badgeNotifcation")]
        BadgeNotification badgeNotification = null;

        [SerializeField]
        UnityEvent onShow = new UnityEvent();
        [SerializeField]
        UnityEvent onHide = new UnityEvent();

        public void Reset()
        {
            badgeNotification = GetComponent<BadgeNotification>();
        }

        public void Awake()
        {
            SetDynamicView(badgeNotification.UnreadCount);
            badgeNotification.OnUnreadCountChanged += BadgeNotifcation_OnUnreadCountChanged;
        }

        private void BadgeNotifcation_OnUnreadCountChanged(int unreadCount)
        {
            SetDynamicView(unreadCount);
        }

        void SetDynamicView(int unreadCount)
        {
            if (unreadCount > 0)
            {
                onShow.Invoke();
                OnShow();
            }
            else
            {
                onHide.Invoke();
                OnHide();
            }
        }

        protected virtual void OnShow()
        {

        }

        protected virtual void OnHide()
        {

        }
    }
}

using UnityEngine;

namespace TELRANOR
{
    public class BadgeNotificationToggleView : BadgeNotificationView
    {
        [Header("BadgeNotificatinToggleView")]
        [SerializeField]
        GameObject viewObject = null;

        protected override void OnHide()
        {
            base.OnHide();

            viewObject.gameObject.SetActive(false);
        }

        protected override void OnShow()
        {
            base.OnShow();

            viewObject.gameObject.SetActive(true);
        }
    }
}

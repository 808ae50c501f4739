// The mail screen: the inbox list and a single mail, the mail tab's unread dot, the mail deliveries, and the badge
// tree on the main tabs (a count on a tab's leaf shows on it and on the tab bar, cleared when the tab's screen shows).
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using TELRANOR;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        static partial void MailScreens()
        {
            var deliveries = Go("MailDeliveries");
            deliveries.Add<CatFactsDeliver>();
            deliveries.Add<CatumLabTalesMailsDeliver>();
#pragma warning disable 612
            deliveries.Add<LegendaryCatsMailDeliver>();
#pragma warning restore 612

            // Built after the main tabs: the mail tab shows this screen, holds the unread dot and the badge tree's leaf.
            var tab = entry.mainScreensSwitcher.mailToggle;
            var screen = Go("MailScreen", canvas, tab.isOn);
            tab.onValueChanged.AddPersistentListener(screen, "SetActive");
            tab.Add<MailButtonNotificationController>().Child("notificationObject").Add<Image>().sprite = Resources.Load<Sprite>("NotificationDot");
            var single = MailSingle(screen.transform);

            var list = Go("MailsList", screen.transform).Add<RectTransform>().Add<MailsListView>();
            var scroll = list.GetComponent<ScrollRect>();
            scroll.content = Go("Content", list.transform).Add<RectTransform>();
            list.Set("topAdditionViewHeight", 40f).Set("bottomAdditionViewHeight", 80f).Set("thumbnailHeight", 120f);
            list.Set("additionalView", StandIn.Prefab("AdditionalView").Add<EnhancedScrollerCellView>());
            var cell = StandIn.Prefab("MailThumbnailViewCell").Add<MailThumbnailViewCell>().Set("mailSingleView", single);
            cell.Child("unreadObject").Add<Text>().text = "New";
            cell.Child("attachmentObject").Add<Image>().sprite = Resources.Load<Sprite>("Attachment");
            cell.Child("subjectText");
            cell.Child<FormatedText>("senderText").Set("format", "From {0}");
            cell.Add<Button>().OnClick(cell, "Open");
            list.Set("mailThumbnailViewCell", cell);

            // The badge tree: its root on the tab bar, a leaf on each tab, cleared when the tab's screen shows.
            var root = Badge(tab.transform.parent.gameObject, 1L);
            foreach (var toggle in tab.group.GetComponentsInChildren<Toggle>())
            {
                var shown = Named(canvas, toggle.name.Replace("Toggle", "Screen"));
                if (shown == null) continue;
                var leaf = Badge(toggle.gameObject, 2L + toggle.transform.GetSiblingIndex()).Set("parent", root).Set("exposureObject", shown.Add<BadgeNotificationExposureObject>());
                ((List<BadgeNotification>)root.Get("children")).Add(leaf);
            }
        }

        /// <summary>A badge node with its id as the scene holds it, and its view: a dot shown while its count is above 0.</summary>
        static BadgeNotification Badge(GameObject go, long id)
        {
            var badge = go.Add<BadgeNotification>().Set("id", id);
            go.Add<BadgeNotificationToggleView>().Child("viewObject", null, false).Add<Image>().sprite = Resources.Load<Sprite>("BadgeDot");
            return badge;
        }

        /// <summary>The single mail: subject, attached picture, text in a scroll view; shown by Show, closed by its button.</summary>
        static MailSingleView MailSingle(Transform parent)
        {
            var view = Go("MailSingleView", parent, false).Add<MailSingleView>();
            view.Child("subjectText");
            var scroll = view.Child<ScrollRect>("scrollRect");
            var content = view.Child<RectTransform>("scrollRectContent", scroll.transform);
            scroll.content = content;
            view.Child<RawImage>("imageContent", view.Child("imageContentWrapper", content).transform);
            var wrapper = view.Child<RectTransform>("textContentWrapper", content);
            view.Child<TextMeshProUGUI>("textContent", wrapper);
            view.On("showDelegate", view.gameObject, "SetActive", true);
            Button("CloseButton", view.transform, "Close").OnClick(view.gameObject, "SetActive", false);
            return view;
        }
    }
}

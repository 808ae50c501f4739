// The achievements screen (AchievementViewsManager over an EnhancedScroller, AchievementView cells), the platform sign-in and
// its screens (achievements, leaderboard, scores), and Facebook (init, session, avatar, invite).
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Sets up the sign-in, scores and social services as root objects, then the achievement
        /// screen under the canvas. The screen holds its scrolling list, the platform UI buttons,
        /// the avatar and the invite button.
        /// </summary>
        static partial void AchievementScreens()
        {
            Go("LoginToSocialPlatform").Add<LoginToSocialPlatform>();
            // The leaderboard ids are passed through MString, the type these fields take.
            Go("SocialScore").Add<SocialScore>().Set("mostRecentLeaderboardId", (MString)"lb_most_recent").Set("bestScoreLeaderboardId", (MString)"lb_best");
            Go("FacebookInit").Add<FacebookInit>();
            Go("FacebookService").Add<FacebookService>()
                .Set("readPermissions", new List<string> { "public_profile" })
                .Set("publishPermissions", new List<string> { "publish_actions" });

            var screen = Go("AchievementScreen", canvas).transform;
            var list = Go("AchievementsList", screen);
            list.Add<RectTransform>();
            list.Add<ScrollRect>().content = Go("Content", list.transform).Add<RectTransform>();
            // The views manager gets the cell prefab built below, an extra prefab cell, and its
            // heights: 160 per achievement and 40 each for the top and bottom extra views.
            list.Add<AchievementViewsManager>().Set("achievementViewPrototype", AchievementCell()).Set("additionalView", StandIn.Prefab("AdditionalView").Add<EnhancedScrollerCellView>())
                .Set("achievementViewHeight", 160f).Set("topAditionalViewHeight", 40f).Set("bottomAditionalViewHeight", 40f);

            var social = Go("SocialUILauncher", screen).Add<SocialUILauncher>().Set("leaderboardId", (MString)"lb_best");
            Button("AchievementsButton", social.transform, "Achievements").OnClick(social, "LaunchAchievementUI");
            Button("LeaderboardButton", social.transform, "Leaderboard").OnClick(social, "LaunchLeaderboardUI");

            var avatar = Go("Avatar", screen);
            avatar.Add<RectTransform>().sizeDelta = new Vector2(100, 100);
            var avatarTexture = Resources.Load<Texture2D>("DefaultAvatar");
            // The same default texture is shown at first and handed to FacebookAvatars as its
            // fallback.
            avatar.Add<RawImage>().texture = avatarTexture;
            avatar.Add<FacebookAvatars>().Set("defaultTexture", avatarTexture);

            // Button returns the button, so the launcher lands on the button's object. Its result
            // label sits beside it on the screen.
            var invite = Button("InviteButton", screen, "Invite friends").Add<FacebookAppRequestLauncher>()
                .Set("message", "Come and collect cats with me!").Set("resultText", Label("InviteResult", screen, ""));
            invite.GetComponent<Button>().OnClick(invite, "ShowAppRequestUI");
        }

        /// <summary>The cell prefab: name, icon, description, the locked and unlocked marks with their sprites.</summary>
        static AchievementView AchievementCell()
        {
            // Built as a prefab, so the manager can copy it for each visible achievement.
            var cell = StandIn.Prefab("AchievementView").Add<AchievementView>();
            foreach (var f in new[] { "textName", "icon", "textDescription" }) cell.Child(f);
            // Each image sits under its own mark object (LockedObject, UnlockedObject), so the
            // mark can be toggled as a whole.
            cell.Child<Image>("lockedImage", cell.Child("lockedObject").transform);
            cell.Child<Image>("unlockedImage", cell.Child("unlockedObject").transform);
            // Sprite paths come from the field names: lockedSpriteNormal loads
            // "Achievements/LockedSpriteNormal".
            foreach (var f in new[] { "lockedSpriteNormal", "unlockedSpriteNormal", "lockedSpriteLegendary", "unlockedSpriteLegendary" })
                cell.Set(f, Resources.Load<Sprite>("Achievements/" + char.ToUpperInvariant(f[0]) + f.Substring(1)));
            return cell;
        }
    }
}

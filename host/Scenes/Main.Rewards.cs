// The coins and rewards panels: daily reward, free coins, rewarded videos, Facebook visit, hidden coins, coins change effect, statistics.
using System.Collections.Generic;
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Green marks an available reward and a coin gain (the change effect's positive colour
        /// reuses it), grey an unavailable reward.
        /// </summary>
        static readonly Color Available = new Color(0.3f, 0.8f, 0.3f, 1), Unavailable = new Color(0.5f, 0.5f, 0.5f, 1);

        /// <summary>
        /// Every panel hangs under one RewardPanels object on the canvas. Build calls this after
        /// Coins because the coins change effect below goes under the TopBar that Coins creates. If
        /// TopBar were absent, Named would return null and its .transform would throw.
        /// </summary>
        static partial void RewardPanels()
        {
            var panel = Go("RewardPanels", canvas).transform;

            var daily = Go("DailyLoginReward", panel).Add<DailyLoginRewardController>()
                .Set("promptFormat_1", "Daily reward (1/2)\n{0}").Set("promptFormat_2", "Daily reward (2/2)\n{0}");
            // The third argument false creates the view object inactive, so the prompt and claim
            // button are hidden until something activates it.
            var view = daily.Child("viewObject", null, false).transform;
            // A bare "{0}" is enough here because the two daily prompt formats above already carry
            // the wording.
            Format(daily, "rewardPromptText", view, "{0}");
            Button("DailyClaimButton", view, "Claim").OnClick(daily, "ClaimReward");

            var free = Go("FreeCoins", panel).Add<FreeCoinsController>().Set("availableColor", Available).Set("unavailableColor", Unavailable);
            view = free.Child("viewObject", null, false).transform;
            Format(free, "infoText", view, "Free coins {0}");
            // The claim button is the controller's own claimButton field, and its label is added
            // on the same object.
            var claim = free.Child<Button>("claimButton", view);
            claim.Add<Text>().text = "Claim";
            claim.OnClick(free, "Claim");

            var video = Go("VideoReward", panel).Add<VideoRewardController>().Set("availableColor", Available).Set("unavailableColor", Unavailable)
                .Set("availablePrompt", "Watch a video for {0}").Set("unavailablePrompt", "No video now{0}").Set("countDownPrompt", "Next video in {0}");
            // statusText and watchButton get no hidden view object as parent, so they are not
            // hidden with one the way the other panels' contents are.
            Format(video, "statusText", null, "{0}");
            var watch = video.Child<Button>("watchButton");
            watch.Add<Text>().text = "Watch";
            watch.OnClick(video, "WatchAds");

            // A rewarded ad through the FMod parts: the button follows the ad's readiness, a finished ad adds coins.
            var ad = Button("RewardedAdButton", panel, "Video for 30");
            // set_interactable is the property's setter, the method form a persistent listener
            // needs. The two state events flip the same Button on and off.
            ad.Add<UnityRewardedAdsButton>().On("setAvailableState", ad, "set_interactable", true).On("setUnavailableState", ad, "set_interactable", false);
            var launcher = ad.Add<UnityRewardedAdsLauncher>();
            ad.OnClick(launcher, "TryShowAds");
            // The reward is a persistent UnityEvent added to onCompleted's events list. A finished
            // ad therefore calls CoinsAdder.Add with 30, matching the button's label.
            var completed = new UnityEvent();
            completed.AddPersistentListener(ad.Add<CoinsAdder>(), "Add", 30);
            ((List<UnityEvent>)launcher.Get("onCompleted").Get("events")).Add(completed);

            var fb = Go("VisitFb", panel).Add<VisitFbForCoinsController>();
            view = fb.Child("viewObject", null, false).transform;
            Format(fb, "promptText", view, "Visit our page for {0}");
            Button("VisitButton", view, "Visit").OnClick(fb, "SetAsVisited");

            var hidden = Go("HiddenCoins", panel).Add<HiddenCoins>().Set("amount", 100).Set("id", "RewardPanels");
            hidden.Add<Button>().OnClick(hidden, "TryAddCBs");

            // TopBar is looked up by name, so Coins must have built it first.
            var effect = Go("CoinsChangeEffectController", Named(canvas, "TopBar").transform).Add<CoinsChangeEffectController>().Child<CoinsChangeEffect>("coinsChangeEffect")
                .Set("positiveColor", Available).Set("negativeColor", new Color(0.9f, 0.2f, 0.2f, 1)).Set("duration", 1.5f).Set("unscaledDeltaTime", true);
            effect.Child("text");

            var stats = Go("GameStatisticsPopup", canvas, false).Add<GameStatisticsPopup>();
            // Each entry is "field:format". The field is the text before the first colon, and the
            // format is everything after it, later colons included. For example,
            // "timeSpentText:Play time: {0}" gives the field timeSpentText and the format "Play
            // time: {0}".
            foreach (var f in new[] { "collectsCountText:Collects: {0}", "keepsCountText:Kept: {0}", "sellsCountText:Sold: {0}",
                "timeSpentText:Play time: {0}", "maxCCC:Most cats at once: {0}" })
                Format(stats, f.Split(':')[0], null, f.Substring(f.IndexOf(':') + 1));
            var rarities = Go("RaritiesCount", stats.transform).transform;
            // Each step appends one label to raritiesCount, in enum order from A through F. Each
            // label is named by the rarity's integer value and formatted as "<rarity name>: {0}".
            for (var r = CatRarity.A; r <= CatRarity.F; r++)
                ((List<FormatedText>)stats.Get("raritiesCount")).Add(Label(((int)r).ToString(), rarities, "").Formated(entry.gameSettingCommon.GetRarityName(r) + ": {0}"));
            Button("CloseStatisticsButton", stats.transform, "Close").OnClick(stats.gameObject, "SetActive", false);
            Button("StatisticsButton", panel, "Statistics").OnClick(stats.gameObject, "SetActive", true);
        }

        /// <summary>
        /// Creates the owner's field as a FormatedText under parent, sets its format, and returns
        /// it so callers can chain further setup.
        /// </summary>
        static FormatedText Format(Component owner, string field, Transform parent, string format) =>
            owner.Child<FormatedText>(field, parent).Set("format", format);
    }
}

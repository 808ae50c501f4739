// Jobs 16-22: daily reward, free coins, rewarded videos, Facebook visit, hidden coins, coins display, statistics.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static Tests.HostRun;

namespace Tests
{
    /// <summary>
    /// Checks each coin source by running the host on post-tutorial saves, often with coins set to
    /// zero first so the shown total equals the reward. Rewards are random up to a lucky factor
    /// times a settings value, so InRange checks bounds, and Number pulls the last number out of a
    /// shown text. Claim timers are moved on by editing saved claim times between runs.
    /// </summary>
    public class RewardsTests
    {
        static readonly JObject Setting = HostRun.Asset("GameSettingCommon");

        /// <summary>
        /// The default coins from the PlayerData asset, used as the total before any reward.
        /// </summary>
        static readonly double StartCoins = (double)HostRun.Asset("PlayerData")["defaultData"]["coins"];

        /// <summary>
        /// Takes the last run of digits and commas with no digit after it, then drops the commas:
        /// "Daily reward (1/2) 1,250" gives 1250. A null text becomes "", and the empty match makes
        /// double.Parse throw.
        /// </summary>
        static double Number(string shown) => double.Parse(Regex.Match(shown ?? "", @"[\d,]+(?!.*\d)").Value.Replace(",", ""));




        /// <summary>A save whose player has no coins left (after the tutorial, then the saved coins spent).</summary>
        static string Broke(string save = null)
        {
            // With no save given a fresh one is made. Passing one reuses it, and only its coins
            // are zeroed again.
            save ??= HostRun.AfterTutorial();
            Edit(save, "PlayerData", d => d["coins"] = 0);
            return save;
        }

        /// <summary>A reward drawn from base * [1, lucky factor).</summary>
        static void InRange(double value, double baseValue, string factor) =>
            Assert.InRange(value, Math.Floor(baseValue), baseValue * (double)Setting[factor]);

        [Fact]
        public void DailyRewardPaysOnceADayAndTheNextDayTheNextOfTheList()
        {
            var save = Broke();
            var first = Run(save, "screen", "click DailyClaimButton", "screen", "quit");
            // The prompt shows the day out of two, either 1 or 2.
            Assert.Matches(@"^Daily reward \([12]/2\)", first.Screens()[0].Shown("RewardPromptText"));
            // The base is half the first daily reward, and coins started at zero, so the total is
            // the reward.
            InRange(first.Coins, (int)Setting["dailyRewards"][0] / 2.0, "dailyRewardLuckyFactor");
            Assert.Null(first.Shown("RewardPromptText"));

            // On the same day with coins zeroed again, the prompt stays hidden.
            Assert.Null(Run(Broke(save), "screen", "quit").Shown("RewardPromptText"));

            // Moving the last claim back one day makes the next run offer the next reward in the
            // list.
            Edit(save, "LowPlayerData", d => d["lastTimeClaimDailyReward"] = (long)d["lastTimeClaimDailyReward"] - TimeSpan.TicksPerDay);
            var nextDay = Run(Broke(save), "screen", "click DailyClaimButton", "quit");
            InRange(Number(nextDay.Shown("RewardPromptText")), (int)Setting["dailyRewards"][1] / 2.0, "dailyRewardLuckyFactor");
            Assert.Equal(1, (int)JObject.Parse(HostRun.Saved(save, "LowPlayerData"))["lastDailyRewardIndex"]);
        }

        [Fact]
        public void FreeCoinsPayThenCountDownUntilTheWaitIsOver()
        {
            var save = Broke();
            var first = Run(save, "screen", "click ClaimButton", "screen", "quit");
            InRange(first.Coins, (int)Setting["freeCoinsValue"], "freeCoinsLuckyFactor");
            // The amount shown before the claim equals the new total, since coins started at zero.
            Assert.Equal(Number(first.Screens()[0].Shown("InfoText")), first.Coins);

            var waiting = Run(Broke(save), "click ClaimButton", "screen", "quit");
            // Right after a claim the countdown shows hours, minutes and seconds, here within the
            // first minute.
            Assert.Matches(@"Free coins 1:59:\d\d$", waiting.Shown("InfoText"));
            // The second claim paid nothing.
            Assert.Equal(0, waiting.Coins);

            // Moving the claim time back by freeCoinsWaitTime seconds ends the wait, so this claim
            // pays again.
            Edit(save, "LowPlayerData", d => d["lastTimeClaimFreeCoins"] = (long)d["lastTimeClaimFreeCoins"] - (int)Setting["freeCoinsWaitTime"] * TimeSpan.TicksPerSecond);
            var later = Run(save, "click ClaimButton", "screen", "quit");
            InRange(later.Coins, (int)Setting["freeCoinsValue"], "freeCoinsLuckyFactor");
        }

        [Fact]
        public void FinishedVideosPayUpToTheCountCapThenCountDown()
        {
            // Two watches then a screen, then a third watch and the rewarded ad button, then a
            // final screen.
            var r = Run(HostRun.AfterTutorial(), "screen", "click WatchButton", "wait 0.5", "click WatchButton", "wait 0.5", "screen",
                "click WatchButton", "wait 0.5", "click RewardedAdButton", "wait 0.5", "screen", "quit");
            // The per-video reward, read from the first screen before any watch.
            var reward = Number(r.Screens()[0].Shown("StatusText"));
            Assert.Equal(2, (int)Setting["videoRewardCountCap"]);
            // Both watches paid, and the cap in the settings is two.
            Assert.Equal(StartCoins + 2 * reward, r.Screens()[1].Coins);
            // The third watch only shows a countdown under two minutes.
            Assert.Matches(@"^Next video in 01:\d\d$", r.Shown("StatusText"));
            // The rewarded ad button adds 30 on its own.
            Assert.Equal(StartCoins + 2 * reward + 30, r.Coins);
        }
    
        [Fact]
        public void FacebookVisitPaysOnceAlsoAfterARestart()
        {
            var save = HostRun.AfterTutorial();
            // The second click in the same run must not pay again.
            var first = Run(save, "screen", "click VisitButton", "click VisitButton", "screen", "quit");
            InRange(first.Coins - StartCoins, (int)Setting["visitingFbRewardValue"], "visitingFbRewardLuckyFactor");
            Assert.Equal(Number(first.Screens()[0].Shown("PromptText")), first.Coins - StartCoins);
            var second = Run(save, "click VisitButton", "screen", "quit");
            // In the next run the prompt is gone and the coins are unchanged.
            Assert.Null(second.Shown("PromptText"));
            Assert.Equal(first.Coins, second.Coins);
        }

        [Fact]
        public void HiddenCoinsPayOncePerIdAlsoAfterARestart()
        {
            var save = HostRun.AfterTutorial();
            // Two clicks in one run, then one in a second run, add 100 in total.
            Assert.Equal(StartCoins + 100, Run(save, "click HiddenCoins", "click HiddenCoins", "screen", "quit").Coins);
            Assert.Equal(StartCoins + 100, Run(save, "click HiddenCoins", "screen", "quit").Coins);
        }

        [Fact]
        public void EveryCoinsChangeShowsItsEffectAndTheNewTotal()
        {
            // Screens are dumped right after the collect, 2 seconds later, and after the hidden
            // coins.
            var r = Run(HostRun.AfterTutorial(), "click CollectButton", "screen", "wait 2", "screen", "click HiddenCoins", "screen", "quit");
            var cost = (double)Setting["collectCost"];
            Assert.Equal("-" + cost, r.Screens()[0].Shown("CoinsChangeEffect/Text"));
            Assert.Equal(StartCoins - cost, r.Screens()[0].Coins);
            // Two seconds later the effect text is gone.
            Assert.Null(r.Screens()[1].Shown("CoinsChangeEffect/Text"));
            Assert.Equal("+100", r.Shown("CoinsChangeEffect/Text"));
            Assert.Equal(StartCoins - cost + 100, r.Coins);
        }
    
        [Fact]
        public void StatisticsShowCollectsKeepsSellsRaritiesPlayTimeAndMostCats()
        {
            // A collect may give several cats: the first collect's first is kept, every other cat sold.
            var r = Run(HostRun.AfterTutorial(), new[] { "click CollectButton", "wait 4", "click KeepButton" }.Concat(SellAll).Concat(new[] { "click CollectButton", "wait 4" })
                .Concat(SellAll).Concat(new[] { "click StatisticsButton", "screen", "quit" }).ToArray());
            // Adding the six rarity counts gives the number of cats from both collects.
            var cats = Enumerable.Range(0, 6).Sum(i => Number(r.Shown("RaritiesCount/" + i)));
            Assert.Equal("Collects: 2", r.Shown("CollectsCountText"));
            Assert.Equal("Kept: 1", r.Shown("KeepsCountText"));
            // Every cat but the kept one was sold.
            Assert.Equal("Sold: " + (cats - 1), r.Shown("SellsCountText"));
            Assert.True(cats >= 2);
            // The two 4-second waits put the play time at 8 or more.
            Assert.InRange(Number(r.Shown("TimeSpentText")), 8, 59);
            Assert.Equal("Most cats at once: 1", r.Shown("MaxCCC"));
        }
    }
}

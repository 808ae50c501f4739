// Jobs 26-28: achievements, the platform's sign-in and screens, Facebook; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FMod;
using Host;
using Newtonsoft.Json.Linq;
using TELRANOR;
using UnityEngine;
using Xunit;
using static Tests.HostRun;

namespace Tests
{
    /// <summary>Its rule tests run the engine stand-in in this process: with the other classes that do, one at a time.</summary>
    [Collection("Engine stand-in")]
    public class AchievementsTests
    {
        /// <summary>
        /// Runs once before the class's first test. In-process rule tests get a fresh temporary
        /// data folder, so they start with no save and write to no real one, and they read assets
        /// from the repository's Assets folder. Child runs through HostRun set both variables again
        /// for each process, with their own save folder.
        /// </summary>
        static AchievementsTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N")));
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", Path.Combine(HostRun.Repo, "Assets"));
        }


        /// <summary>Whether list cell i shows its unlocked or its locked mark.</summary>
        static string Cell(HostResult r, int i) =>
            r.Shown($"AchievementView{i}/UnlockedObject/UnlockedImage") != null ? "unlocked" : r.Shown($"AchievementView{i}/LockedObject/LockedImage") != null ? "locked" : null;

        /// <summary>
        /// The saved percentage of one achievement, read from the LowPlayerData file; Single throws
        /// unless exactly one wrapper carries the id.
        /// </summary>
        static double Saved(string save, string id) =>
            (double)JObject.Parse(HostRun.Saved(save, "LowPlayerData"))["achievementWrappers"].Single(w => (string)w["id"] == id)["currentPercentCompleted"];

        /// <summary>
        /// The command that opens the achievements tab, whose list, buttons and invite the tests
        /// below click.
        /// </summary>
        const string Tab = "click AchievementToggle";

        [Fact]
        public void PlayMovesAchievementsAndACompletedOneIsUnlockedReportedAndKept()
        {
            var save = HostRun.AfterTutorial();
            // One collect, a keep and selling the rest, then the tab again with a screen, so the
            // list is read after the play that moved it.
            var first = Run(save, new[] { Tab, "click CollectToggle", "click CollectButton", "wait 4", "click KeepButton" }
                .Concat(SellAll).Concat(new[] { Tab, "click AchievementsButton", "screen", "quit" }).ToArray());
            Assert.Equal(("WELCOME", "unlocked", "FIRST FRIEND", "unlocked", "COLLECTOR", "locked"), (first.Shown("AchievementView1/TextName"), Cell(first, 1),
                first.Shown("AchievementView7/TextName"), Cell(first, 7), first.Shown("AchievementView2/TextName"), Cell(first, 2)));
            // Progress is reported to the platform as id and percent: the keep completes
            // ach_keep_1, and the one collect counts 10 toward ach_collect_10, the same 10 that
            // the save holds.
            Assert.Contains("ach_keep_1 100", first.Out);
            Assert.Contains("ach_collect_10 10", first.Out);
            Assert.Equal(10, Saved(save, "ach_collect_10"));

            // A new process on the same save, with no play, must show the same marks, so the
            // unlocks come back from the save and not from the first run's memory.
            var second = Run(save, Tab, "screen", "quit");
            Assert.Equal(("unlocked", "unlocked", "locked"), (Cell(second, 1), Cell(second, 7), Cell(second, 2)));
        }

        [Fact]
        public void SignedInAtStartTheButtonsOpenThePlatformsAchievementsAndLeaderboards()
        {
            // No sign-in command is given: the platform is already signed in when the buttons are
            // clicked after one collect and the sells.
            var r = Run(HostRun.AfterTutorial(), new[] { "click CollectButton", "wait 4" }.Concat(SellAll)
                .Concat(new[] { Tab, "click AchievementsButton", "click LeaderboardButton", "quit" }).ToArray());
            // The platform's achievements screen lists each id with its percent, here the 10 from
            // the one collect; the leaderboard click also sends an analytics event, which is
            // logged on stderr.
            Assert.Matches("Achievements UI: .*ach_collect_10 10", r.Out);
            Assert.Contains("Leaderboard UI:", r.Out);
            Assert.Contains("Analytics: event ShowLeaderboardUI", r.Err);
        }

        [Fact]
        public void FacebookInitialisesAndAnInviteReportsItsResult()
        {
            var r = Run(HostRun.AfterTutorial(), Tab, "click InviteButton", "screen", "quit");
            // Initialisation is logged on stderr and the invite's title on stdout; the shown
            // result counts the invitations, none in this run.
            Assert.Contains("Facebook inited", r.Err);
            Assert.Contains("Facebook invite \"Invite friends\"", r.Out);
            Assert.Equal("0 invitations sent!", r.Shown("InviteResult"));
        }

        [Fact]
        public void ProgressFollowsTheCriteriaType()
        {
            // Builds one achievement with a target of 3 and feeds it the values in order; percents
            // are compared to two decimals, so 200/3 = 66.666… passes as 66.67.
            AchievementWrapper Wrapper(QuestCriteriaType type, params double[] values)
            {
                var w = new AchievementWrapper(new QuestDefinition { idAndroid = "rule_" + type, criteriaType = type, targetValue = 3 });
                foreach (var v in values) w.UpdateValue(v);
                return w;
            }
            // Increment adds the values: 1 + 1 = 2 of 3.
            Assert.Equal(66.67, Wrapper(QuestCriteriaType.Increment, 1, 1).CurrentPercentCompleted, 2);
            // Milestone stays at 2 after a later 1, which alone would give 33.33, so a lower value
            // does not lower the progress.
            Assert.Equal(66.67, Wrapper(QuestCriteriaType.Milestone, 2, 1).CurrentPercentCompleted, 2);
            Assert.Equal(66.67, Wrapper(QuestCriteriaType.MilestonePrecise, 4, 5).CurrentPercentCompleted, 2);
        }

        [Fact]
        public void AfterSignInTheProgressLoadedFromThePlatformIsApplied()
        {
            // The platform's stored progress is set first; the manager built below reads it only
            // after sign-in.
            Social.ReportProgress("ach_keep_25", 100, null);
            Social.ReportProgress("ach_collect_10", 50, null);
            Social.ReportProgress("ach_collect_100", 20, null);
            var game = new GameObject("GameEntry");
            // The object stays inactive while its fields are filled, so the components start only
            // at SetActive(true), with their data and settings already in place.
            game.SetActive(false);
            var entry = game.AddComponent<GameEntry>();
            entry.lowPlayerDataObject = StandIn.LoadAsset<LowPlayerDataObject>("Settings/LowPlayerData");
            entry.lowPlayerDataObject.Editor_CopyDefaultDataToCurrentData();
            entry.questDefinitionsSetting = StandIn.LoadAsset<QuestDefinitionsSetting>("Settings/QuestDefinitionsSetting");
            var manager = entry.achievementsManager = Build.Go("AchievementsManager", game.transform).Add<AchievementsManager>();
            game.SetActive(true);
            double Percent(string id) => entry.lowPlayerDataObject.Data.achievementWrappers.Single(w => w.Id == id).CurrentPercentCompleted;
            // Right after activation nothing from the platform has been applied yet: the default
            // data leaves these percents at 0.
            Assert.Equal((0d, 0d), (Percent("ach_keep_25"), Percent("ach_collect_10")));
            entry.lowPlayerDataObject.Data.achievementWrappers.Single(w => w.Id == "ach_collect_100").SetProgress(70); // made before sign-in, above the platform's 20

            // 45 frames of 1/30 s, that is 1.5 s of game time, let sign-in and loading finish.
            for (int i = 0; i < 45; i++) StandIn.Frame(1 / 30f);
            // Each id takes the higher of the two values: 100 and 50 come from the platform, while
            // ach_collect_100 keeps the local 70 over the platform's 20.
            Assert.Equal((100d, 50d, 70d), (Percent("ach_keep_25"), Percent("ach_collect_10"), Percent("ach_collect_100")));
            // Counting goes on from the loaded values: one keep completes ach_keep_1 and leaves
            // ach_keep_25 at 100, and one collect moves ach_collect_10 from 50 to 60.
            manager.UpdateValue(QuestCriteria.KeepCat, 1);
            manager.UpdateValue(QuestCriteria.CollectCat, 1);
            Assert.Equal((100d, 100d, 60d), (Percent("ach_keep_25"), Percent("ach_keep_1"), Percent("ach_collect_10")));
        }

        [Fact]
        public void FacebookReadsItsCacheLogsInOnDemandAndPostsScoresOnlyWithPublishPermission()
        {
            // A name cached in PlayerPrefs is shown at creation, before any login.
            PlayerPrefs.SetString("FacebookServicePlayerName", "Cached Cat");
            var service = new GameObject("FacebookService").Add<FacebookService>();
            Assert.Equal(("Cached Cat", false), (service.PlayerName, service.IsLoggedIn));
            bool done = false;
            // The action runs once the login is done; the login replaces the cached name and
            // writes the name, the id and an avatar URL built from the id back to PlayerPrefs.
            service.DoActionAfterLogin(() => done = true);
            Assert.True(done && service.IsLoggedIn);
            Assert.NotEqual("Cached Cat", service.PlayerName);
            Assert.Equal((service.PlayerName, service.PlayerId), (PlayerPrefs.GetString("FacebookServicePlayerName"), PlayerPrefs.GetString("FacebookServicePlayerId")));
            Assert.Contains(service.PlayerId + "/picture", PlayerPrefs.GetString("FacebookServicePlayerAvatarUrl"));

            int reported = 0;
            // This report comes before any publish permission; reported still ends at 2 after the
            // second report, so this callback runs too.
            FacebookLeaderboardScoreReporter.ReportHighScore(5, () => reported++);
            Assert.False(service.HasPublishPermission);
            // Logging in with publish permissions runs its callback, which turns done back to
            // false, and grants the permission.
            service.Set("publishPermissions", new List<string> { "publish_actions" }).LogInWithPublishPermissions(() => done = false);
            Assert.False(done);
            Assert.True(service.HasPublishPermission);
            FacebookLeaderboardScoreReporter.ReportHighScore(7, () => reported++);
            Assert.Equal(2, reported);
        }
    }
}

// Job 29: the tutorial at the first start, its stages, its saved end and what it unlocks.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELRANOR;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        const string Text = "Tutorial/TutorialNarrative/RootObject/BubbleObject/NarrativeText", Fog = "Tutorial/FogObject";

        static HostResult Run(string save, params string[] commands)
        {
            return HostRun.Run(save, commands.Append("quit").ToArray());
        }


        static JObject Saved(string save, string asset) => JObject.Parse(HostRun.Saved(save, asset));

        [Fact]
        public void FirstStartPlaysTheTutorialToItsSavedEndWhichUnlocksSeveralResultsAndDailyMails()
        {
            // Continue, collect (a tap on the fog does not go on; the cat's reveal does), tap the fog, keep, open the inventory,
            // wait for the timed stage, tap the cat lifted over the fog, continue.
            var save = HostRun.NewSave();
            var s = Run(save, "click HiddenCoins", "screen", "click ContinueButton", "click FogObject", "screen", "click FogObject", "click CollectButton", "wait 9", "screen",
                "click FogObject", "screen", "click KeepButton", "click InventoryToggle", "screen", "wait 3", "screen", "click Tutorial/CatDisplayer", "screen",
                "click ContinueButton", "screen").Screens();
            Assert.StartsWith("Welcome, LocalPlayer!", s[0].Shown(Text));
            Assert.NotNull(s[0].Shown(Fog));
            Assert.Equal(100, s[0].Coins); // the fog takes the tap
            Assert.Equal("Collect", s[1].Shown("Tutorial/CollectButton"));
            Assert.NotNull(s[2].Shown("Tutorial/CollectResultBox/CatDisplayer/Name"));
            Assert.Equal("Keep", s[3].Shown("Tutorial/KeepButton"));
            Assert.Null(s[4].Shown(Fog));
            Assert.Equal(Saved(save, "PlayerData")["catsData"].Single()["name"].ToString(), s[5].Shown("Tutorial/CatDisplayer/Name"));
            Assert.NotNull(s[6].Shown("CatSingleView/CatDisplayer/CatNameInputField"));
            Assert.Equal(7, s.Take(7).Select(x => x.Shown(Text)).Distinct().Count());
            Assert.Null(s[7].Shown(Text) ?? s[7].Shown(Fog));
            var low = Saved(save, "LowPlayerData");
            Assert.True((bool)low["completedTutorial"]);
            Assert.Equal(TutorialStatus.Completed, (TutorialStatus)(int)low["tutorialStatus"]);
            Assert.Equal(1, (int)low["keepsCount"]);

            // A day later, with coins: no tutorial; the day's cat fact arrives; among 30 collects (each result sold) some give several.
            HostRun.Edit(save, "LowPlayerData", d => d["installTime"] = (long)d["installTime"] - TimeSpan.FromDays(1).Ticks);
            HostRun.Edit(save, "PlayerData", d => d["coins"] = 1000);
            var again = Run(save, new[] { "screen" }.Concat(Enumerable.Repeat(new[] { "click CollectButton", "wait 3.2" }
                .Concat(HostRun.SellAll), 30).SelectMany(c => c)).ToArray()).Screens()[0];
            Assert.Null(again.Shown(Text) ?? again.Shown(Fog));
            low = Saved(save, "LowPlayerData");
            Assert.Equal(31, (int)low["collectsCount"]);
            Assert.True((int)low["sellsCount"] > 30);
            Assert.Contains("FactGuy_00", Saved(save, "PlayerData")["mails"].Select(m => (string)m["id"]));
        }

        [Fact]
        public void QuittingDuringTheTutorialAbortsItAtTheNextStart()
        {
            var save = HostRun.NewSave();
            Run(save);
            Assert.Equal(TutorialStatus.Started, (TutorialStatus)(int)Saved(save, "LowPlayerData")["tutorialStatus"]);
            var r = Run(save, "screen");
            Assert.Null(r.Shown(Text) ?? r.Shown(Fog));
            var low = Saved(save, "LowPlayerData");
            Assert.True((bool)low["completedTutorial"]);
            Assert.Equal(TutorialStatus.Aborted, (TutorialStatus)(int)low["tutorialStatus"]);
        }
    }
}

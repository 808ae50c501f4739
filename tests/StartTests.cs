// Jobs 1-3: start, save and resume, version.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static Tests.HostRun;

namespace Tests
{
    /// <summary>
    /// Checks the first start, saving on quit, and version handling by running the host on fresh
    /// saves and reading the saved files between runs. StartCoins and CollectCost come from the
    /// assets, so expected totals follow the data. Later runs on the same save see what earlier
    /// ones wrote.
    /// </summary>
    public class StartTests
    {

        static readonly double StartCoins = (double)Asset("PlayerData")["defaultData"]["coins"];
        static readonly double CollectCost = (double)Asset("GameSettingCommon")["collectCost"];



        [Fact]
        public void StartShowsCoinsAndCollectAndDeliversTheWelcomeMail()
        {
            // A new save without the tutorial, so the run is a first launch.
            var save = HostRun.NewSave();
            var r = Run(save, "screen", "quit");
            Assert.Equal("Collect", r.Shown("CollectButton"));
            Assert.Equal(StartCoins, r.Coins);
            Assert.Contains("CatLady_Welcome", HostRun.Saved(save, "PlayerData"));
        }

        [Fact]
        public void QuitSavesAndTheNextStartResumesWithoutFirstLaunch()
        {
            var save = HostRun.NewSave();
            var first = Run(save, "click ContinueButton", "click CollectButton", "screen", "quit");
            Assert.Equal(StartCoins - CollectCost, first.Coins);
            // Some saved file holds MusicVolume, so the settings are written too.
            Assert.Contains(Directory.GetFiles(save), f => File.ReadAllText(f).Contains("MusicVolume"));
            var low = HostRun.Saved(save, "LowPlayerData");
            // Empties the saved mails so that a re-sent welcome mail would show in the next run.
            Edit(save, "PlayerData", player => ((JArray)player["mails"]).Clear());

            var second = Run(save, "screen", "quit");
            Assert.Equal(first.Coins, second.Coins);
            // An unchanged installTime shows the second start was not treated as a first launch.
            Assert.Equal(JObject.Parse(low)["installTime"], JObject.Parse(HostRun.Saved(save, "LowPlayerData"))["installTime"]);
            Assert.DoesNotContain("CatLady_Welcome", HostRun.Saved(save, "PlayerData"));
        }

        [Fact]
        public void VersionIsStoredAndABetaToReleaseChangeRaisesNewVersionAndWipesTheData()
        {
            var save = HostRun.NewSave();
            var first = Run(save, "click ContinueButton", "click CollectButton", "screen", "quit");
            Assert.StartsWith("rl-1-1-2 - ", first.Shown("VersionInfo"));
            Assert.Null(first.Shown("NewVersion"));
            var second = Run(save, "screen", "quit");
            Assert.Null(second.Shown("NewVersion"));

            // The single saved file holding the version string. Rewriting it to a beta version
            // stands for an install of a beta build.
            var prefs = Directory.GetFiles(save).Single(f => File.ReadAllText(f).Contains("rl-1-1-2"));
            File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("rl-1-1-2", "beta-1-1-1"));
            var third = Run(save, "screen", "quit");
            Assert.Equal("New version", third.Shown("NewVersion"));
            // Coins are back to the start value, so the data was wiped.
            Assert.Equal(StartCoins, third.Coins);
        }
    }
}

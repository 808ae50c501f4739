// Job 37: the developer tools of the Demo scene.
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DemoTests
    {
        /// <summary>
        /// Runs the given program on a save and fails the test on any exception text in stderr.
        /// </summary>
        static HostResult Run(string program, string save, params string[] commands)
        {
            var r = HostRun.RunProgram(program, save, commands);
            Assert.DoesNotContain("Exception", r.Err);
            return r;
        }

        [Fact]
        public void DemoSetsCoinsSpamsStagesExportsAndClearsAllData()
        {
            var save = HostRun.NewSave();
            // Sets coins to 500, adds 5 cats, then stages a random cat and keeps it, for 6 cats;
            // exports a PNG, then goes to the main scene's inventory.
            var demo = Run("Host.dll --demo", save, "type InputCustomCoins 500", "click SetCoinButton", "type CountInputField 5", "click StartSpamming",
                "wait 1", "click StagedCat/Random", "click StagedCat/Keep", "click ExportMaxRes", "screen", "click LoadTheMainScene", "wait 1", "click InventoryToggle", "screen", "quit");
            Assert.Contains("CatSpammer/ProgressText: Added 5/5", demo.Out);
            Assert.Equal("500", demo.Shown("Coins"));
            Assert.Equal("6", demo.Shown("CatsCount"));
            var png = Directory.GetFiles(save, "maxRes_*.png").Single();
            // A PNG file starts with the byte 0x89 followed by the letters PNG.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));

            // Clearing removes every *Data.json, so the next normal start rebuilds the defaults:
            // 100 coins and no cats.
            Run("Host.dll --demo", save, "click DemoSceneController/ClearAllData", "quit");
            Assert.Empty(Directory.GetFiles(save, "*Data.json"));
            var next = Run("Host.dll", save, "screen", "quit");
            Assert.Equal("100", next.Shown("Coins"));
            Assert.Empty(Newtonsoft.Json.Linq.JObject.Parse(HostRun.Saved(save, "PlayerData"))["catsData"]);
            Assert.Contains("CatLady_Welcome", HostRun.Saved(save, "PlayerData"));
        }
    }
}

// Jobs 4-8: collect, keep, sell, luck and legendary cats, auto collect.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class CollectTests
    {
        /// <summary>
        /// Path prefix of the cat shown in the collect result box.
        /// </summary>
        const string Box = "CollectResultBox/CatDisplayer/";
        /// <summary>
        /// One collect: the click, a wait of 4 for it to finish, then a screen to read the result.
        /// </summary>
        static readonly string[] Collect = { "click CollectButton", "wait 4", "screen" };
        /// <summary>A first start's collect: the tutorial's Collect stage, after its welcome.</summary>
        static readonly string[] FirstCollect = new[] { "click ContinueButton" }.Concat(Collect).ToArray();
        /// <summary>
        /// Costs and starting coins come from the shipped settings assets, so the assertions follow
        /// whatever numbers those files hold.
        /// </summary>
        static readonly JObject Setting = HostRun.Asset("GameSettingCommon");
        static readonly double Cost = (double)Setting["collectCost"], StartCoins = (double)HostRun.Asset("PlayerData")["defaultData"]["coins"];

        /// <summary>
        /// Keeps only digits and dots before parsing, e.g. "1,030" gives 1030; a minus sign is
        /// dropped too, and null or a text with no digits makes double.Parse throw.
        /// </summary>
        static double Number(string shown) => double.Parse(Regex.Replace(shown ?? "", @"[^\d.]", ""));

        /// <summary>
        /// Every run of this class ends with quit after its own commands.
        /// </summary>
        static HostResult Run(string save, params string[] commands)
        {
            return HostRun.Run(save, commands.Append("quit").ToArray());
        }

        /// <summary>A save folder after the tutorial, with its saved data changed by edit.</summary>
        static string Save(string asset, Action<JObject> edit)
        {
            var save = HostRun.AfterTutorial();
            // The edit is made between runs, so the next run starts from the changed file.
            HostRun.Edit(save, asset, edit);
            return save;
        }

        static JObject Saved(string save, string asset) => JObject.Parse(HostRun.Saved(save, asset));

        [Fact]
        public void CollectShowsANewCatEachTimeAndSpendsTheCollectCost()
        {
            // A new save starts in the tutorial, which is why FirstCollect clicks past its welcome
            // first.
            var save = HostRun.NewSave();
            var first = Run(save, FirstCollect);
            // The first collect spends exactly one collectCost from the default coins.
            Assert.Equal(StartCoins - Cost, Number(first.Shown("Coins")));
            Assert.NotEmpty(first.Shown(Box + "Name"));
            Assert.Matches("Common|Uncommon|Rare", first.Shown(Box + "Rarity/RarityNameText"));
            Assert.True(Number(first.Shown("CollectResultBox/Cost")) > 0);

            // The inventory tab is clicked while the first collect's result is still up; the last
            // screen, after another collect, shows a cat and no collect button.
            var second = Run(save, Collect.Concat(new[] { "click InventoryToggle", "click SellButton" }).Concat(Collect).ToArray());
            Assert.Contains("InventoryToggle is not interactable", second.Out); // the tabs are off while a collect runs
            Assert.NotNull(second.Shown(Box + "Name"));
            Assert.Null(second.Shown("CollectButton"));
        }

        [Fact]
        public void KeepAddsTheCatWithItsGeneAndImages()
        {
            var save = HostRun.NewSave();
            var r = Run(save, FirstCollect.Concat(new[] { "wait 2", "click FogObject", "click KeepButton", "screen" }).ToArray());
            var cat = Assert.Single(Saved(save, "PlayerData")["catsData"]);
            // Single() checks that the name appeared on exactly one screen, and that it matches
            // the saved cat's name.
            Assert.Equal(r.ShownEach(Box + "Name").Single(), (string)cat["name"]);
            // A kept cat gets a gene file and two images in the save folder, each named with the
            // cat's id.
            foreach (var file in new[] { "CatGene_{0}.json", "Cat_{0}_0.png", "Cat_{0}_1.png" })
                Assert.True(File.Exists(Path.Combine(save, string.Format(file, cat["id"]))), file);
            Assert.Equal(1, (int)Saved(save, "LowPlayerData")["keepsCount"]);
            // After the keep, the collect button shows again with its label.
            Assert.Equal("Collect", r.Shown("CollectButton"));
        }

        [Fact]
        public void SellAddsTheCatsCost()
        {
            // After the tutorial a collect may give several cats: selling the first may show the next.
            var save = HostRun.AfterTutorial();
            var r = Run(save, Collect.Concat(new[] { "click SellButton", "screen" }).ToArray());
            // Coins end at start − collectCost + the first shown cat's cost, e.g. 100 − 10 + 7 =
            // 97.
            Assert.Equal(StartCoins - Cost + Number(r.ShownEach("CollectResultBox/Cost")[0]), Number(r.Shown("Coins")));
            Assert.Empty(Saved(save, "PlayerData")["catsData"]);
            Assert.Equal(1, (int)Saved(save, "LowPlayerData")["sellsCount"]);
        }

        [Fact]
        public void ScriptedLuckGivesItsRarityAndALegendaryCatIsRecordedOnce()
        {
            // The scene's luck event makes the second collect rare; four legendary draws out of three legendary cats repeat one.
            // Luck gives a collect's first cat (the one shown first); the others of a collect are sold.
            var save = Save("LowPlayerData", d => { d["dynamicLuckEvents"] = new JArray(Enumerable.Range(2, 4)
                .Select(n => new JObject { ["catRarityMin"] = "F", ["catRarityMax"] = "F", ["collectsCount"] = n })); });
            // Six rounds of collect, keep and sell-all, with one screen each, give six rarities in
            // order; the edited events are for collectsCount 2 to 5, since Range(2, 4) yields four
            // counts from 2.
            var rarities = Run(save, Enumerable.Repeat(Collect.Append("click KeepButton").Concat(HostRun.SellAll), 6).SelectMany(c => c).ToArray()).ShownEach(Box + "Rarity/RarityNameText");
            Assert.Equal(6, rarities.Length);
            Assert.Equal("Rare", rarities[1]);
            // Indices 2 to 5, the third to sixth collects, must all be legendary.
            Assert.All(rarities.Skip(2), r => Assert.Equal("Legendary", r));

            var found = Saved(save, "LowPlayerData")["legendaryUniqueCatIds"].Select(t => (string)t).ToList();
            var kept = Saved(save, "PlayerData")["catsData"].Where(c => (int)c["rarity"] == 5).Select(c => (string)c["legendaryUniqueId"]).ToList();
            // Four legendary cats are kept out of three legendary cats, so at least one repeats;
            // the recorded ids must equal the distinct kept ones, each listed once.
            Assert.Equal(4, kept.Count);
            Assert.Equal(kept.Distinct().OrderBy(x => x), found.OrderBy(x => x));
        }

        [Fact]
        public void WithTooFewCoinsCollectShowsTheLackCoinsPopupAndSpendsNothing()
        {
            // Coins for one collect plus 5.
            var save = Save("PlayerData", d => d["coins"] = Cost + 5);
            // The second click comes right after the first, while that collect runs; after the
            // keep, the third click finds only 5 coins.
            var r = Run(save, "click CollectButton", "click CollectButton", "wait 4", "click KeepButton", "click CollectButton", "screen");
            Assert.Equal(5, Number(r.Shown("Coins")));
            // (Cost + 5) − Cost leaves 5, so the popup asks for Cost − 5 more; no new collect
            // starts, and only one collect is counted.
            Assert.Equal(Cost - 5, Number(r.Shown("LackCoinsPopup/FormatedText")));
            Assert.Null(r.Shown("CollectingBox"));
            Assert.Equal(1, (int)Saved(save, "LowPlayerData")["collectsCount"]);
        }

        [Fact]
        public void AutoCollectKeepsCatsAtTheMinimumRaritySellsTheRestAndStopsWhenCoinsRunOut()
        {
            // 1030 coins fund the unlock click and then the auto collects until the coins run out.
            var save = Save("PlayerData", d => d["coins"] = 1030);
            // Raises the minimum rarity one step, to Uncommon, then starts auto collect and waits
            // 90.
            var r = Run(save, "click UnlockButton", "click AutoCollectSettingButton", "click NextRarityButton", "screen",
                "click CloseButton", "click PlayButton", "wait 90", "screen");
            Assert.Equal("Uncommon", r.ShownEach("MinimumRarity/RarityNameText").Single());
            Assert.Equal("Auto", r.Shown("PlayButton"));
            // The run must end out of coins: the lack-coins popup is up, and fewer coins remain
            // than one auto collect costs.
            Assert.NotNull(r.Shown("LackCoinsPopup/FormatedText"));
            Assert.True(Number(r.Shown("Coins")) < (double)Setting["autoCollectCost"]);

            var low = Saved(save, "LowPlayerData");
            // raritiesCount holds one count per rarity; index 0 is below the Uncommon minimum, so
            // every such cat was sold and every other kept, and all saved cats have rarity 1 or
            // more.
            var counts = low["raritiesCount"].Select(t => (int)t).ToArray();
            Assert.True((bool)low["autoCollectUnlocked"]);
            Assert.Equal(counts[0], (int)low["sellsCount"]);
            Assert.Equal(counts.Skip(1).Sum(), (int)low["keepsCount"]);
            Assert.True((int)low["keepsCount"] >= 1);
            Assert.All(Saved(save, "PlayerData")["catsData"], c => Assert.True((int)c["rarity"] >= 1));
        }
    }
}

// Jobs 9-15: the inventory — list, sort, single view, rename, favourite, sell from the single view, cat pictures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using TELRANOR;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the game host through scripted command lists on a fresh post-tutorial save, then
    /// checks the inventory screen's texts against the saved PlayerData cats and the
    /// GameSettingCommon asset. Keep builds the collect-and-keep commands. Run adds the inventory
    /// tab, a screen dump and quit. Cats, Id and RarityName turn saved cats into the strings the
    /// screen should show. Most tests run the host twice on one save directory, so the second run
    /// sees what the first one saved. The last test here and CatPictureRules instead call game
    /// classes directly in this process: the cat comparer and the picture camera.
    /// </summary>
    public class InventoryTests
    {
        /// <summary>
        /// Thumb lacks the cell index, so callers append it: cell 2's name is at
        /// "CatsRow1/CatThumbnailView2/CatDisplayer/Name". Single ends in a slash so a child name
        /// can follow directly.
        /// </summary>
        const string Thumb = "CatsRow1/CatThumbnailView", Single = "CatSingleView/CatDisplayer/";

        /// <summary>
        /// Loaded once for the class, so rarity names and dialog texts are read from the asset
        /// rather than written into the tests.
        /// </summary>
        static readonly JObject Setting = HostRun.Asset("GameSettingCommon");

        /// <summary>Collects and keeps cats as a player does: a collect's first cat kept, any others sold.</summary>
        static IEnumerable<string> Keep(int cats) =>
            Enumerable.Range(0, cats).SelectMany(_ => new[] { "click CollectButton", "wait 4", "click KeepButton" }.Concat(HostRun.SellAll).Append("wait 1"));

        /// <summary>Runs the commands, then opens the inventory tab for the more commands and shows the screen.</summary>
        static HostResult Run(string save, IEnumerable<string> commands, params string[] more)
        {
            // The inventory toggle comes after the given commands, so the extra commands act on
            // the open inventory. "screen" dumps the final view that Shown reads, and "quit" ends
            // the run before the tests read the save.
            var r = HostRun.Run(save, commands.Append("click InventoryToggle").Concat(more).Append("screen").Append("quit").ToArray());
            // Any exception on the error stream fails the test, with the whole stream as the
            // message, even if every screen check would pass.
            Assert.False(r.Err.Contains("Exception"), r.Err);
            return r;
        }

        /// <summary>
        /// Indexes follow the order of catsData in the saved JSON.
        /// </summary>
        static JArray Cats(string save) => (JArray)JObject.Parse(HostRun.Saved(save, "PlayerData"))["catsData"];

        /// <summary>
        /// The rarity index picks a letter of "ABCDEF" for the settings key: rarity 3 gives
        /// "rarityNameD". An index above 5 throws.
        /// </summary>
        static string RarityName(JToken cat) => (string)Setting["rarityName" + "ABCDEF"[(int)cat["rarity"]]];

        /// <summary>
        /// The format sets a minimum width of four digits: id 7 gives "#0007", and id 12345 gives
        /// "#12345".
        /// </summary>
        static string Id(JToken cat) => $"#{(int)cat["id"]:0000}";

        /// <summary>
        /// Gives the Id texts of cells 0 to count-1, which is the list in display order.
        /// </summary>
        static string[] Ids(HostResult r, int count) => Enumerable.Range(0, count).Select(i => r.Shown(Thumb + i + "/CatDisplayer/Id")).ToArray();

        [Fact]
        public void ListShowsEveryKeptCatAndTheCountOrTheEmptyView()
        {
            var save = HostRun.AfterTutorial();
            // Keep(0) yields no commands, so this run only opens the inventory of a save without
            // cats.
            var empty = Run(save, Keep(0));
            Assert.Equal("No cats yet", empty.Shown("EmptyView"));
            Assert.Equal("0", empty.Shown("CatsCount"));

            var r = Run(save, Keep(3));
            Assert.Equal("3", r.Shown("CatsCount"));
            // Shown gives null when the element is not on the dumped screen.
            Assert.Null(r.Shown("EmptyView"));
            var cats = Cats(save);
            for (int i = 0; i < 3; i++)
            {
                // Cell i is matched with saved cat i, so the saved order is taken as the display
                // order.
                Assert.Equal((string)cats[i]["name"], r.Shown(Thumb + i + "/CatDisplayer/Name"));
                Assert.Equal(RarityName(cats[i]), r.Shown(Thumb + i + "/CatDisplayer/Rarity"));
                Assert.Equal(Id(cats[i]), r.Shown(Thumb + i + "/CatDisplayer/Id"));
            }
        }

        [Fact]
        public void SortOrderToggleReversesTheListAndItsLabelAndIsKept()
        {
            var save = HostRun.AfterTutorial();
            var first = Run(save, Keep(3));
            // Ids are zero-padded strings, so string order equals numeric order while ids stay
            // within four digits.
            var ids = Cats(save).Select(Id).ToArray();
            Assert.Equal(ids.OrderByDescending(id => id), Ids(first, 3));
            Assert.Equal("Newest first", first.Shown("SortOrder"));

            // No new cats, so the toggle click is the only change from the first run.
            var toggled = Run(save, Keep(0), "click CatSortOrderToggle");
            Assert.Equal(ids.OrderBy(id => id), Ids(toggled, 3));
            Assert.Equal("Oldest first", toggled.Shown("SortOrder"));
            Assert.Equal("^", toggled.Shown("CatSortOrderToggle/InverseSortObject"));

            // A run with no toggle click still shows ascending order, so the choice was saved.
            var again = Run(save, Keep(0));
            Assert.Equal(Ids(toggled, 3), Ids(again, 3));
            Assert.Equal("Oldest first", again.Shown("SortOrder"));
        }

        [Fact]
        public void SingleViewSwipesToTheNextCatAndShowsItsMoreInfo()
        {
            var save = HostRun.AfterTutorial();
            // Opens cell 0, swipes 600 units left, then opens more info and clicks the sound
            // player. Saved cat 1 is expected to be shown.
            var r = Run(save, Keep(3), "click " + Thumb + "0", "swipe CatSingleViewSwiper -600", "click MoreInfoButton", "click CatSoundPlayer");
            var cat = Cats(save)[1];
            Assert.Equal(Id(cat), r.Shown(Single + "Id"));
            Assert.Equal("ID " + Id(cat), r.Shown("IdText"));
            // createdTime holds DateTime ticks. "G" is the current culture's short date with long
            // time, so the expected text follows the test machine's culture.
            Assert.Equal(string.Format("Born {0:G}", new DateTime((long)cat["createdTime"])), r.Shown("TimeOfBirthText"));
            Assert.Equal("Rarity " + RarityName(cat), r.Shown("RarityText"));
            Assert.Equal("Score " + cat["rarityScore"], r.Shown("RarityScoreText"));
        }

        [Fact]
        public void RenamedCatIsShownEverywhereAfterARestartAndAnEmptyNameBringsItBack()
        {
            var save = HostRun.AfterTutorial();
            var r = Run(save, Keep(1), "click " + Thumb + "0", "type CatNameInputField Tom");
            Assert.Equal("Tom", r.Shown(Thumb + "0/CatDisplayer/Name"));

            // A type command with no text empties the field. The field is then expected to show
            // the saved name again.
            var again = Run(save, Keep(0), "click " + Thumb + "0", "type CatNameInputField");
            // "[input: X]" is how the screen dump renders an input field's content.
            Assert.Equal("[input: Tom]", again.Shown(Single + "CatNameInputField"));
            Assert.Equal("Tom", again.Shown(Thumb + "0/CatDisplayer/Name"));
            Assert.Equal("Tom", (string)Cats(save)[0]["name"]);

            // Every generated name (first, a space, last) fits the name field's 18 characters.
            int Longest(string list) => File.ReadAllLines(Path.Combine(HostRun.Repo, "Assets", "Names", list + ".txt")).Max(n => n.Trim().Length);
            // Longest first name, one space and longest last name must total 3 to 18 characters: 8
            // + 1 + 9 = 18 passes, and 19 would fail.
            Assert.InRange(Longest("FirstNames") + 1 + Longest("LastNames"), 3, 18);
        }

        [Fact]
        public void FavouriteIsKeptAndRefusesTheSale()
        {
            var save = HostRun.AfterTutorial();
            // Marks the opened cat as favourite, then tries to sell it from the single view.
            var r = Run(save, Keep(1), "click " + Thumb + "0", "click CatFavouriteToggle", "click CatSingleView/SellButton");
            Assert.Equal((string)Setting["cannotSelFavoritedCatDialogInfo"]["content"], r.Shown("ModalDialogue/Content"));
            Assert.Equal("Favourite", r.Shown(Thumb + "0/CatDisplayer/Favourite/IsOnObject"));
            // The count stays 1 because the sale was refused.
            Assert.Equal("1", r.Shown("CatsCount"));
            Assert.True((bool)Cats(save)[0]["isFavourited"]);
        }

        [Fact]
        public void SellingFromTheSingleViewPaysTheCostDeletesItsFilesAndShowsTheNextCat()
        {
            var save = HostRun.AfterTutorial();
            var kept = Run(save, Keep(2));
            var cats = Cats(save);
            // Cell 0 is expected to be saved cat 0, so selling it should pay exactly this cost.
            var cost = (double)cats[0]["cost"];

            var r = Run(save, Keep(0), "click " + Thumb + "0", "click CatSingleView/SellButton");
            // Coins are compared across the two runs: the total after keeping, plus the sold cat's
            // cost.
            Assert.Equal(kept.Coins + cost, r.Coins);
            Assert.Equal("1", r.Shown("CatsCount"));
            Assert.Equal(Id(cats[1]), r.Shown(Single + "Id"));
            // Files named Cat_<id>_* and CatGene_<id>.* in the save directory belong to the sold
            // cat, and none may remain.
            Assert.Empty(Directory.GetFiles(save, $"Cat_{cats[0]["id"]}_*").Concat(Directory.GetFiles(save, $"CatGene_{cats[0]["id"]}.*")));
        }

        [Fact]
        public void KeptCatsPicturesAreSavedLoadedBackAndSharedAsACard()
        {
            var save = HostRun.AfterTutorial();
            Run(save, Keep(1));
            // The first four bytes of the PNG signature, enough to tell a file is a PNG.
            var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' };
            // Each kept cat is expected to have two pictures, ending in _0 and _1.
            foreach (var file in new[] { "_0.png", "_1.png" }.Select(end => $"Cat_{Cats(save)[0]["id"]}{end}"))
                Assert.Equal(png, File.ReadAllBytes(Path.Combine(save, file)).Take(4));

            // The 3-second wait gives the share card time to be written before quit.
            var r = Run(save, Keep(0), "click " + Thumb + "0", "click CatSingleView/ShareButton", "wait 3");
            Assert.StartsWith("[image:", r.Shown(Thumb + "0/CatDisplayer/Image"));
            var card = Path.Combine(save, "CatumLab.png");
            // The host prints platform calls such as sharing on its output, with the card's path
            // and the hashtag.
            Assert.Contains($"Share {card} #CatumLab", r.Out);
            Assert.Equal(png, File.ReadAllBytes(card).Take(4));
        }

        [Fact]
        public void LegendaryCatsMadeMinutesApartSortNewestFirst()
        {
            // Both cats have rarity F, with the older one created five minutes earlier and placed
            // first in the list.
            var older = new CatData { rarity = CatRarity.F, createdTime = DateTime.Now.Ticks - TimeSpan.FromMinutes(5).Ticks };
            var newer = new CatData { rarity = CatRarity.F, createdTime = DateTime.Now.Ticks };
            var cats = new List<CatData> { older, newer };
            // After sorting in Rarity mode, equal rarities must leave the newer cat first.
            cats.Sort(new CatListSorting.CatComparer(CatListSorting.SortMode.Rarity, 1));
            Assert.Same(newer, cats[0]);
        }
    }

    /// <summary>The picture camera's rule, through the engine stand-in in this process.</summary>
    [Collection("Engine stand-in")]
    public class CatPictureRules
    {
        [Fact]
        public void RenderingIntoAnotherTextureGivesTheCameraItsOwnTargetBack()
        {
            var own = new UnityEngine.RenderTexture(4, 4, 0);
            var camera = new UnityEngine.GameObject("PictureCamera").AddComponent<UnityEngine.Camera>();
            camera.targetTexture = own;
            var toFile = camera.gameObject.AddComponent<CameraToFile>();
            toFile.Camera = camera;
            // Width 8 shows the result came from the passed texture. The next check shows the
            // camera gets its own 4x4 target back.
            Assert.Equal(8, toFile.RenderToTexture(new UnityEngine.RenderTexture(8, 8, 0)).width);
            Assert.Same(own, camera.targetTexture);
        }
    }
}

// Jobs 23-25: mail delivery, inbox, badges. The clock is moved by editing the saved install time between runs.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Tests.HostRun;

namespace Tests
{
    /// <summary>
    /// Moves game time by editing the saved LowPlayerData between host runs, then checks the mail
    /// ids in the saved PlayerData and the inbox and badge elements on dumped screens. Played marks
    /// the tutorial done, pushes installTime back and sets the collect count. Mails lists saved
    /// mail ids in stored order. Each test reuses one save directory across runs.
    /// </summary>
    public class MailsTests
    {

        /// <summary>Edits the saved LowPlayerData (as if time passed or the player played).</summary>
        static void Edit(string save, Action<JObject> edit) => HostRun.Edit(save, "LowPlayerData", edit);

        /// <summary>The tutorial done, the install a number of days back, collects made.</summary>
        static void Played(JObject d, int daysAgo, int collects)
        {
            d["completedTutorial"] = true;
            // Subtracting ticks moves the install back: one day is 864,000,000,000 ticks, so the
            // next run starts a day later than the install.
            d["installTime"] = (long)d["installTime"] - TimeSpan.FromDays(daysAgo).Ticks;
            d["collectsCount"] = collects;
        }


        static string[] Mails(string save) =>
            JObject.Parse(HostRun.Saved(save, "PlayerData"))["mails"].Select(m => (string)m["id"]).ToArray();

        [Fact]
        public void AFactOnANewDayALabTaleByCollectsAndALegendaryMailWhenOneIsFound()
        {
            var save = HostRun.AfterTutorial();
            // One luck event pinned to rarity F at collect count 10, with collectsCount already
            // 10, sets up the legendary mail expected below.
            Edit(save, d => { Played(d, 1, 10); d["dynamicLuckEvents"] = JArray.Parse("[{'catRarityMin':'F','catRarityMax':'F','collectsCount':10}]"); });
            Run(save, "click CollectButton", "wait 6", "quit");
            // Saved order: the welcome mail, then the day's fact, the lab tale for the collects,
            // and the legendary mail.
            Assert.Equal(new[] { "CatLady_Welcome", "FactGuy_00", "CatLadyAssistant_00", "CatLady_LegendaryCat_1" }, Mails(save));
        }

        [Fact]
        public void InboxIsNewestFirstAndOpeningAMailShowsItsTextAndMarksItRead()
        {
            var save = HostRun.AfterTutorial();
            var first = Run(save, "screen", "click MailToggle", "click MailThumbnailViewCell1", "screen", "quit");
            // The first screen comes before any mail is opened, so the unread notification is
            // still on.
            Assert.NotNull(first.Screens()[0].Shown("NotificationObject"));
            var text = first.Shown("TextContent");
            // The greeting depends on the time of day. The next check, for no "%", means every
            // placeholder in the text was filled.
            Assert.Matches("^Good (morning|afternoon|evening), LocalPlayer!", text);
            Assert.Contains("Dr. Eleanor Abernathy", text);
            Assert.DoesNotContain("%", text);
            Assert.Null(first.Shown("NotificationObject"));

            // A day later and no collects, a new fact mail is expected at the top of the inbox.
            Edit(save, d => Played(d, 1, 0));
            var second = Run(save, "click MailToggle", "screen", "quit");
            Assert.Equal("Cat fact: sleepy heads", second.Shown("MailThumbnailViewCell1/SubjectText"));
            Assert.Equal("New", second.Shown("MailThumbnailViewCell1/UnreadObject"));
            Assert.Equal("From Dr. Eleanor Abernathy", second.Shown("MailThumbnailViewCell2/SenderText"));
            Assert.Null(second.Shown("MailThumbnailViewCell2/UnreadObject"));
            Assert.NotNull(second.Shown("NotificationObject"));
        }

        [Fact]
        public void ABadgeCountShowsOnItsLeafAndParentIsSavedAndClearsWhenItsScreenShows()
        {
            var save = HostRun.AfterTutorial();
            var first = Run(save, "click MailToggle", "screen", "quit");
            Assert.Null(first.Shown("ViewObject"));
            // Raises the unread count of the last badge record in the save to 3.
            Edit(save, d => d["badgeNotifications"].Last()["unreadCount"] = 3);

            var second = Run(save, "screen", "click MailToggle", "screen", "quit");
            // The badge shows on the mail tab and on its parent MainTabs, but not on the collect
            // tab.
            Assert.NotNull(second.Screens()[0].Shown("MainTabs/MailToggle/ViewObject"));
            Assert.NotNull(second.Screens()[0].Shown("MainTabs/ViewObject"));
            Assert.Null(second.Screens()[0].Shown("CollectToggle/ViewObject"));
            Assert.Null(second.Shown("ViewObject"));
            // Once the mail screen has shown, the saved count is back to 0.
            Assert.Equal(0, (int)JObject.Parse(HostRun.Saved(save, "LowPlayerData"))["badgeNotifications"].Last()["unreadCount"]);
        }
    }
}

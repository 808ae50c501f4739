// Jobs 32-36: sound and music, navigation, feedback, rate and share, analytics; and the rules they rest on.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using FMod;
using Host;
using Newtonsoft.Json.Linq;
using TELRANOR;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Checks the settings screen's features by running the host with an optional web base address,
    /// plus in-process checks of the Analytics and sound classes. FormServer starts a separate form
    /// server process on a free loopback port, waits for its ready line, and reads submitted fields
    /// back from a file it writes, one JSON object per line. FreePort gives a port nothing listens
    /// on. It is used for the server, and without one to make a send fail.
    /// </summary>
    [Collection("Engine stand-in")]
    public class SettingsTests
    {
        /// <summary>
        /// Keys of the posted form fields, looked up in the server's saved entries.
        /// </summary>
        const string Feedback = "entry.1720821450", Email = "entry.222384669", Collects = "entry.1608153800", Cats = "entry.1738700927";

        static HostResult Run(string save, string webBase, params string[] commands)
        {
            // A null webBase runs the host with no server address.
            return HostRun.Run(save, webBase, commands);
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener stops before returning, so
            // another process could take the port before it is used.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>The form server's replacement (stubs/FormServer) as a child process, keeping entries in its own file.</summary>
        sealed class FormServer : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// An empty temporary file whose path reaches the server through FORM_SERVER_FILE.
            /// </summary>
            readonly string file = Path.GetTempFileName();
            public readonly string Base;

            public FormServer()
            {
                int port = FreePort();
                Base = "http://127.0.0.1:" + port;
                // Runs FormServer.dll with dotnet from the test binaries folder, passing the port.
                // Standard output is redirected so the ready line can be read.
                var start = new ProcessStartInfo("dotnet", "FormServer.dll " + port) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true };
                start.Environment["FORM_SERVER_FILE"] = file;
                process = Process.Start(start);
                // Blocks until the first output line, so nothing is sent before the server says it
                // is listening.
                Assert.StartsWith("Form server listening", process.StandardOutput.ReadLine());
            }

            /// <summary>
            /// Each line is parsed as JSON, and only its "fields" object is kept.
            /// </summary>
            public JObject[] Entries => File.ReadAllLines(file).Select(l => (JObject)JObject.Parse(l)["fields"]).ToArray();

            /// <summary>
            /// Kills the server when the using block ends.
            /// </summary>
            public void Dispose() { process.Kill(); process.Dispose(); }
        }

        [Fact]
        public void SoundAndMusicSlidersSetTheVolumesAndAreBackAfterARestart()
        {
            var save = HostRun.AfterTutorial();
            var r = Run(save, null, "click SettingToggle", "slide SoundSetting/Slider 0", "slide MusicSetting/Slider 0.3", "screen", "quit");
            // A slider at 0 shows "off", and any other value shows "on".
            Assert.Equal("off", r.Shown("SoundSetting/StatusText"));
            Assert.Equal("on", r.Shown("MusicSetting/StatusText"));
            // A fresh run on the same save must show the sliders as they were left.
            r = Run(save, null, "click SettingToggle", "screen", "quit");
            Assert.Equal("[slider: 0]", r.Shown("SoundSetting/Slider"));
            Assert.Equal("[slider: 0.3]", r.Shown("MusicSetting/Slider"));
        }

        [Fact]
        public void EachTabShowsItsScreenAndHidesTheOthers()
        {
            // Keeps the text of each dumped screen, in order.
            var s = Run(HostRun.AfterTutorial(), null, "click SettingToggle", "screen", "click CollectToggle", "screen", "quit").Screens().Select(x => x.Out).ToArray();
            Assert.Contains("SettingToggle: [on]", s[0]);
            Assert.Contains("CollectToggle: [off]", s[0]);
            Assert.Contains("SettingScreen/FeedbackButton", s[0]);
            Assert.DoesNotContain("CollectButton", s[0]);
            Assert.Contains("CollectScreen/CollectButton", s[1]);
            Assert.DoesNotContain("SettingScreen", s[1]);
        }

        [Fact]
        public void FeedbackDraftIsKeptAndSentToTheFormServerWithTheCounts()
        {
            var save = HostRun.AfterTutorial();
            // The first run collects once, sells every cat and types a draft, then quits without
            // submitting and without a server.
            Run(save, null, new[] { "click CollectButton", "wait 4" }.Concat(HostRun.SellAll).Concat(new[] { "click SettingToggle", "click FeedbackButton",
                "type FeedbackInputField I love the cats", "type EmailInputField kit@cat.com", "quit" }).ToArray());
            using var server = new FormServer();
            // The second run submits the saved draft to the server, with a screen dump before and
            // after.
            var r = Run(save, server.Base, "click SettingToggle", "click FeedbackButton", "screen", "click SubmitButton", "wait 0.3", "screen", "quit");
            Assert.Contains("FeedbackInputField: [input: I love the cats]", r.Screens()[0].Out);
            Assert.Equal("Thank you for your feedback!", r.Shown("SendingStatusText"));
            // The field is emptied once the feedback is sent.
            Assert.Equal("[input: ]", r.Shown("FeedbackInputField"));
            var entry = Assert.Single(server.Entries);
            Assert.Equal("I love the cats", (string)entry[Feedback]);
            Assert.Equal("kit@cat.com", (string)entry[Email]);
            // The counts come from the save: one collect, and zero cats since all were sold.
            Assert.Equal("1", (string)entry[Collects]);
            Assert.Equal("0", (string)entry[Cats]);
        }

        [Fact]
        public void RateOpensTheRatingUrlAndShareHandsAScreenshotAndTheStoreUrl()
        {
            var save = HostRun.AfterTutorial();
            var info = JObject.Parse(File.ReadAllText(Path.Combine(HostRun.Repo, "Assets", "Resources", "AppInfo.json")));
            var r = Run(save, null, "click SettingToggle", "click RateButton", "click ShareButton", "wait 0.1", "quit");
            Assert.Contains("OpenURL " + info["ratingUrl"] + "\n", r.Out);
            var shot = Path.Combine(save, "share.png");
            Assert.Contains("Share " + shot + " This game is awesome! Check it out: " + info["storePageUrl"] + " " + info["appHashTag"] + "\n", r.Out);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot).Take(4));
        }

        [Fact]
        public void AnalyticsEventsAndScreensAreLogged()
        {
            var r = Run(HostRun.AfterTutorial(), null, new[] { "click CollectButton", "wait 4" }.Concat(HostRun.SellAll).Concat(new[] { "click SettingToggle", "click RateButton", "quit" }).ToArray());
            Assert.Contains("Analytics: event Collect value=1", r.Err);
            Assert.Contains("Analytics: screen Setting class=AppRoot", r.Err);
            Assert.Contains("Analytics: event LaunchAppRating", r.Err);
        }

        [Fact]
        public void EmptyFeedbackKeepsSubmitDisabledAndAnInvalidEmailIsClearedAndServerDownShowsTheFailurePrompt()
        {
            // No server listens on the given port, so a send fails. The first submit is made with
            // the feedback still empty.
            var s = Run(HostRun.AfterTutorial(), "http://127.0.0.1:" + FreePort(), "click SettingToggle", "click FeedbackButton", "click SubmitButton", "wait 0.3",
                "screen", "type FeedbackInputField Purr", "type EmailInputField kit@cat", "click SubmitButton", "wait 0.3", "screen", "quit").Screens().Select(x => x.Out).ToArray();
            // After submitting empty feedback the status text stays empty.
            Assert.Contains("SendingStatusText: \n", s[0]);
            Assert.Contains("SendingStatusText: Sending failed, please try again later.", s[1]);
            // The malformed email is cleared, but the feedback text stays.
            Assert.Contains("EmailInputField: [input: ]", s[1]);
            Assert.Contains("FeedbackInputField: [input: Purr]", s[1]);
        }

        [Fact]
        public void AnalyticsAreHeldUntilFlushedAndDroppedWhileDoNotTrack()
        {
            // As at a start, whatever ran before in this process: nothing flushed yet.
            typeof(Analytics).GetField("cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, new System.Collections.Generic.List<string>());
            var log = new StringWriter();
            // Analytics writes to the error stream. It is captured here and restored in finally,
            // even if a call inside throws.
            var stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Analytics.LogEvent("HeldEvent");
                // Before a flush, events are held and not written.
                Assert.DoesNotContain("HeldEvent", log.ToString());
                Analytics.doNotTrack = true;
                Analytics.LogEvent("UntrackedEvent");
                Analytics.doNotTrack = false;
                // FlushCache writes the held events, and later events are written at once.
                Analytics.FlushCache();
                Analytics.LogEvent("LiveEvent");
            }
            finally { Console.SetError(stderr); }
            Assert.Contains("Analytics: event HeldEvent value=0", log.ToString());
            Assert.Contains("Analytics: event LiveEvent value=0", log.ToString());
            // The event logged while doNotTrack was true never appears, even after the flush.
            Assert.DoesNotContain("UntrackedEvent", log.ToString());
        }

        [Fact]
        public void VolumesFollowTheSettingsAndAJingleLowersTheMusicWhileItPlays()
        {
            // A new save directory, so the volumes start from fresh settings.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", HostRun.NewSave());
            var music = new GameObject("Music").AddComponent<AudioSource>();
            music.gameObject.AddComponent<LifeTimeMusic>();
            var effect = new GameObject("Effect").Add<EVROLIN.SoundEffectController>().GetComponent<AudioSource>();
            var jingle = new GameObject("Jingle").Add<ScaledAudioClip>();
            jingle.Set("audioSource", jingle.Add<AudioSource>());
            // Runs one frame so the components start before the volumes are set.
            StandIn.Frame(0.1f);
            EVROLIN.SoundManager.EffectVolume = 0.25f;
            EVROLIN.SoundManager.MusicVolume = 0.4f;
            // The last argument compares to three decimal places.
            Assert.Equal(0.25f, effect.volume, 3);
            Assert.Equal(0.4f, music.volume, 3);

            LifeTimeMusic.Instance.PlayTemporaryMusic(jingle);
            StandIn.Frame(0.25f);
            // A quarter second into the jingle the music is lowered but not silent, and the jingle
            // plays at up to the music volume.
            Assert.InRange(music.volume, 0.01f, 0.39f);
            Assert.InRange(jingle.GetComponent<AudioSource>().volume, 0.01f, 0.4f);
            // Twenty more frames of 0.1 seconds, two seconds in all, after which the music is
            // expected back at 0.4.
            for (int i = 0; i < 20; i++) StandIn.Frame(0.1f);
            Assert.Equal(0.4f, music.volume, 3);
        }
    }
}

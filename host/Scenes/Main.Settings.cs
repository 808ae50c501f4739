// The settings screen (sound and music sliders, feedback popup, rate, share, version), the collect jingle over the
// background music, and the main tabs: MainScreensSwitcher's toggles in a ToggleGroup, each showing the screen named
// <Tab>Screen under the Canvas (CollectScreen, InventoryScreen, StoreScreen, MailScreen, AchievementScreen, SettingScreen).
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Only screens already built are found by Named. Build calls this before MailScreens, so
        /// MailScreen is null here and its tab is skipped. MailScreens then wires that tab itself,
        /// and it depends on the group and isOn set in this loop.
        /// </summary>
        static partial void SettingScreens()
        {
            var screen = Go("SettingScreen", canvas).transform;
            // The analytics screen name is "Setting", and it is cleared again when the screen is
            // disabled.
            screen.Add<AnalyticsScreenSetter>().Set("screenName", "Setting").Set("clearScreenOnDisable", true);
            Volume<SoundSettingController>("SoundSetting", screen, "Sound effects");
            Volume<MusicSettingController>("MusicSetting", screen, "Music");

            // The popup starts inactive and is opened by FeedbackButton below.
            var popup = Go("DirectFeedbackPopup", screen, false).Add<DirectFeedbackPopup>().Set("sendingPrompt", "Sending...")
                .Set("successPrompt", "Thank you for your feedback!").Set("failPrompt", "Sending failed, please try again later.");
            popup.Child("emailInputField");
            popup.Child("feedbackInputField");
            popup.Child("sendingStatusText");
            var submit = popup.Child<Button>("submitButton");
            submit.Add<Text>().text = "Submit";
            submit.OnClick(popup, "Submit");
            // Once onMaxedSuccessSubmits fires, the submit button is hidden, so no further submits
            // can be started from it.
            popup.On("onMaxedSuccessSubmits", submit.gameObject, "SetActive", false);
            Button("CloseButton", popup.transform, "X").OnClick(popup.gameObject, "SetActive", false);
            Button("FeedbackButton", screen, "Feedback").OnClick(popup.gameObject, "SetActive", true);

            var rate = Button("RateButton", screen, "Rate us");
            rate.OnClick(rate.Add<AppRatingLauncher>(), "Launch");
            var share = Button("ShareButton", screen, "Share");
            share.OnClick(share.Add<ShareGameUrl>(), "Share");
            var version = Label("Version", screen, "");
            version.Add<VersionDisplayer>().Set("formatedText", version.Formated("Version {0}"));

            // The jingle lives under the lifetime music object, and its ScaledAudioClip plays
            // through its own AudioSource.
            var jingle = Go("CollectJingle", entry.lifeTimeMusic.transform).Add<ScaledAudioClip>();
            jingle.Set("audioSource", jingle.Add<AudioSource>());
            // The null-conditional leaves collect null when there is no CollectScreen, and then no
            // jingle trigger is wired.
            var collect = Named(canvas, "CollectScreen")?.GetComponent<CollectorView>();
            if (collect != null) collect.On("onCatFinishedExposure", collect.Add<TemporaryMusicTriggerer>(), "Play", jingle);

            var tabs = Go("MainTabs", canvas);
            var group = tabs.Add<ToggleGroup>();
            var switcher = entry.mainScreensSwitcher;
            foreach (var tab in new[] { "Collect", "Inventory", "Store", "Mail", "Achievement", "Setting" })
            {
                // The field name is the tab name with a lowercase first letter plus "Toggle"; for
                // example, "Inventory" becomes inventoryToggle.
                var toggle = switcher.Child<Toggle>(char.ToLowerInvariant(tab[0]) + tab.Substring(1) + "Toggle", tabs.transform);
                toggle.Add<Text>().text = tab;
                toggle.group = group;
                // Only Collect starts on. The shared ToggleGroup then keeps a single tab on at a
                // time.
                toggle.isOn = tab == "Collect";
                MainButton(toggle);
                var target = Named(canvas, tab + "Screen");
                if (target == null) continue;
                toggle.onValueChanged.AddPersistentListener(target, "SetActive");
                // Syncs the screen's starting state with its toggle, because the listener above
                // only reacts to later changes.
                target.SetActive(toggle.isOn);
            }
        }

        /// <summary>A volume setting: its controller with a slider, a status label and a title.</summary>
        static void Volume<T>(string name, Transform parent, string title) where T : Component
        {
            var setting = Go(name, parent).Add<T>();
            Label("Title", setting.transform, title);
            setting.Child("slider");
            setting.Child("statusText");
        }

        /// <summary>The child of parent named name (null if none).</summary>
        static GameObject Named(Transform parent, string name)
        {
            // Searches direct children only and returns the first match by name. Grandchildren are
            // never found.
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).name == name) return parent.GetChild(i).gameObject;
            return null;
        }
    }
}

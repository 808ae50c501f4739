// The Main scene: GameEntry with its managers and data, the cat picture rig, the screens (one file each), popups.
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Set by Entry and read by every screen's build step across the partial files.
        /// </summary>
        static GameEntry entry;
        /// <summary>
        /// Set near the end of Entry; every screen, popup and the tab bar are parented under it.
        /// </summary>
        static Transform canvas;

        /// <summary>
        /// The order matters. Entry creates entry and canvas. Coins makes the TopBar that
        /// RewardPanels uses. Collect precedes the store, settings and tutorial, which look up its
        /// CollectorView. SettingScreens sets the tabs' group before MailScreens reads it. Startup
        /// runs after every other build step.
        /// </summary>
        public static void Build()
        {
            Entry();
            Coins();
            Collect();
            InventoryScreens();
            RewardPanels();
            AchievementScreens();
            StoreScreen();
            SettingScreens();
            MailScreens();
            Popups();
            TutorialOverlay();
            Startup();
        }

        // Each screen is built in its own file (host/Scenes/Main.<Screen>.cs).
        static partial void InventoryScreens();
        static partial void RewardPanels();
        static partial void MailScreens();
        static partial void AchievementScreens();
        static partial void TutorialOverlay();
        static partial void StoreScreen();
        static partial void SettingScreens();

        /// <summary>GameEntry first, so its Awake runs before the others'. The Demo scene builds it too, without the
        /// SaveController (it would write back the data the Demo clears) and with its music asleep (Main's is kept across scenes).</summary>
        internal static void Entry(bool demo = false)
        {
            // Created before any other object, so its Awake runs first.
            entry = Go("GameEntry").Add<GameEntry>();
            entry.playerDataObject = Asset<PlayerDataObject>("Settings/PlayerData");
            entry.lowPlayerDataObject = Asset<LowPlayerDataObject>("Settings/LowPlayerData");
            entry.questDefinitionsSetting = Asset<QuestDefinitionsSetting>("Settings/QuestDefinitionsSetting");
            entry.gameSettingCommon = Asset<GameSettingCommon>("Settings/GameSettingCommon");
            entry.mailsSetting = Asset<MailsSetting>("Settings/MailsSetting");
            entry.legendaryCatDataManager = Asset<LegendaryCatDataManager>("Settings/LegendaryCatDataManager");
            entry.genesPool = Asset<GenesPool>("Settings/GenesPool");
            // Each listed name gets one child under GameEntry, set through Child with that name.
            foreach (var f in new[] { "managedUpdater", "mainButtonsActivationDelegator", "realNotificationsManager", "achievementsManager",
                "collector", "catNameGenerator", "genesDataManager", "playerInfo", "dynamicTextProcessor", "luckyFactor", "scriptedLuck", "coroutineHelper" })
                entry.Child(f);
            // catNameGenerator exists only after the loop above, so its name files are assigned
            // here.
            entry.catNameGenerator.Set("firstNameAsset", TextFile("Names/FirstNames")).Set("lastNameAsset", TextFile("Names/LastNames"));
            // Skipped in the Demo, so no SaveController is created there.
            if (!demo) Go("SaveController", entry.transform).Add<SaveController>();

            // The third argument makes the music object active outside the Demo and inactive in
            // it.
            var music = Go("LifeTimeMusic", null, !demo);
            music.Add<AudioSource>();
            entry.lifeTimeMusic = music.Add<LifeTimeMusic>();

            var rig = Go("CatRig").transform;
            var exporter = entry.Child<CatImageExporter>("catImageExporter", rig);
            var prime = exporter.Child<CatPrimeView>("catPrimeView");
            // There are fourteen parts, each with five colour, shadow, line and glow children, so
            // the rig holds seventy layers.
            foreach (var part in new[] { "wingPart", "tailAccessoriesPart", "tail", "body", "cheeks", "ears", "hair", "eyebrows", "eyes",
                "mouth", "nose", "mustache", "neckAccessories", "claws" })
            {
                var view = prime.Child<SpriteCatPartView>(part).Set("transparentSquare", Resources.Load<Sprite>("TransparentSquare"));
                foreach (var r in new[] { "colorAPart", "colorBPart", "shadowPart", "linesPart", "glowPart" }) view.Child(r);
            }
            // Creates two outline systems. Each gets a 256 texture named after it, such as
            // thumbnailOutlineSystemTexture.
            Pictures(exporter, "thumbnailOutlineSystem", "singleViewOutlineSystem");
            // The single view renders at 512 and thumbnails at 256.
            exporter.Set("singleViewRenderTexture", Texture("SingleViewRenderTexture", 512)).Set("thumbnailRenderTexture", Texture("ThumbnailRenderTexture", 256));

            var sharer = entry.Child<CatImageSharer>("catImageSharer", rig);
            // The sharer's camera renders into its own 512 texture rather than one of the
            // exporter's.
            Pictures(sharer, "outlineSystem").Camera.targetTexture = Texture("ShareRenderTexture", 512);
            sharer.Set("fullSizeCatRenderTexture", Texture("FullSizeCatRenderTexture", 512)).Child("fullSizeCatImage");
            sharer.Child("catDisplayer");

            canvas = Go("Canvas").transform;
            var switcher = entry.Child<MainScreensSwitcher>("mainScreensSwitcher", canvas);
            // The switcher's audio source is a component on the switcher's own object.
            switcher.Set("audioSource", switcher.Add<AudioSource>());
        }

        /// <summary>A picture maker's camera, outline systems, outline displayer and objects hidden while outlining.</summary>
        static CameraToFile Pictures(Component owner, params string[] outlines)
        {
            // Each outline texture's name is the system's name plus "Texture".
            foreach (var o in outlines) owner.Child<OutlineSystem>(o).Set("outlineTexture", Texture(o + "Texture", 256));
            owner.Child("outlineDisplayer");
            owner.Child("outlineIgnoredObjects");
            // The camera object holds both a Camera and the CameraToFile, and it is stored in the
            // owner's cameraToFile field.
            var go = Go("CameraToFile", owner.transform);
            go.Add<Camera>();
            var camera = go.Add<CameraToFile>();
            owner.Set("cameraToFile", camera);
            return camera;
        }

        static void Coins()
        {
            var bar = Go("TopBar", canvas).transform;
            // The coins label on the TopBar shows the coin count through CoinsDisplayer.
            Label("Coins", bar, "").Add<CoinsDisplayer>();
            var info = Label("VersionInfo", bar, "");
            info.Add<VersionInfoDisplayer>().Set("formatedText", info.Formated("{0}"));
        }

        internal static void Popups()
        {
            // Starts inactive and is shown through onShowDelegate; its OK button hides it again.
            var lack = entry.Child<LackCoinsPopup>("lackCoinsPopup", canvas, false);
            lack.On("onShowDelegate", lack.gameObject, "SetActive", true);
            lack.Child<FormatedText>("formatedText").Set("format", "You need {0} more");
            Button("OkButton", lack.transform, "OK").OnClick(lack.gameObject, "SetActive", false);

            var modal = entry.Child<ModalDialogue>("modalDialogue", canvas, false);
            modal.Set("defaultOpenSound", modal.Add<AudioSource>());
            modal.Child("title");
            modal.Child("content");
            // The OK button is placed on the okButtonText object itself, so the text and the
            // button share one object.
            var ok = modal.Child<Text>("okButtonText").Add<Button>();
            var close = modal.Child("closeButton").Add<Button>();
            close.Add<Text>().text = "X";
            // The close button's listener is added before the shared ones in the loop, so
            // IsCancelled is already true when OnClosed runs. The OK button leaves it unchanged.
            close.OnClick(modal, "set_IsCancelled", true);
            foreach (var b in new[] { ok, close })
            {
                b.OnClick(modal, "OnClosed");
                b.OnClick(modal.gameObject, "SetActive", false);
            }
        }

        /// <summary>Last, so that every Awake has run: on a first launch the welcome mail is delivered.</summary>
        static void Startup()
        {
            var go = Go("FirstLaunch");
            var mails = go.Add<MailUnlocker>();
            // The chain runs Check, then onTrue, then UnlockWelcomeMail. The flag is read from the
            // low player data.
            var first = go.Add<IsFirstLaunchConditioner>().Set("lowPlayerDataObject", entry.lowPlayerDataObject).On("onTrue", mails, "UnlockWelcomeMail");
            // Here Check is triggered only by onAndroid, so the welcome mail is unlocked only on
            // Android.
            go.Add<PlatformEvents>().On("onAndroid", first, "Check");
        }
    }
}

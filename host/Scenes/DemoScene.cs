// The Demo scene (started with --demo): the developer tools. Its panels call GameEntry.Instance (the collector, the cat
// picture rig, the modal dialogue), so the scene holds its own GameEntry, built by MainScene's code without saving.
using System.Collections.Generic;
using System.IO;
using TELRANOR;
using TELRANOR.Beta;
using TELRANOR.Test;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static class DemoScene
    {
        public static void Build()
        {
            // The first scene of a developer build: it holds the VersionManager (kept across scenes) that Main's achievements read.
            Go("VersionManager").Add<VersionManager>();
            MainScene.Entry(true);
            MainScene.Popups();
            var canvas = Go("DemoCanvas").transform;

            Buttons(Go("DemoSceneController", canvas).Add<DemoSceneController>(), "LoadTheMainScene", "ClearAllData", "TrackAnalytics", "RequestRealNotificationPermission");
            Buttons(Go("BetaSceneUtilities", canvas).Add<BetaSceneUtilities>(), "ClearAllData");

            var data = Go("TestDataManipulation", canvas).Add<TestDataManipulation>()
                .Set("playerDataObject", Asset<PlayerDataObject>("Settings/PlayerData")).Set("lowPlayerDataObject", Asset<LowPlayerDataObject>("Settings/LowPlayerData"));
            data.Child("inputCustomCoins");
            Pressed(data, "setCoinButton", "SetCoins");
            data.Child("inputCustomSavedTime");
            Pressed(data, "setSavedTimeButton", "SetSavedTime");
            data.Child("timeWarpToggle");
            data.Child("timeWarpMaxRateInput");
            Pressed(data, "timeWarpSetButton", "SetTimeWarp");
            Buttons(data, "SetToDefaultData", "SetToTestData");

            var spammer = Go("CatSpammer", canvas).Add<Test_CatSpammer>();
            spammer.Child("progressText");
            spammer.Child("countInputField");
            Buttons(spammer, "StartSpamming", "ClearAllCats");

            // The full size picture goes to the save folder (the exporter takes its path relative to the current folder).
            var exporter = Go("CatMaxResExporter", canvas).Add<CatMaxResExporter>().Set("maxResRenderTexture", Texture("MaxResRenderTexture", 1024))
                .Set("maxResPath", Path.GetRelativePath(Directory.GetCurrentDirectory(), Application.persistentDataPath));
            exporter.Child<OutlineSystem>("maxResOutlineSystem").Set("outlineTexture", Texture("MaxResOutlineTexture", 1024));
            var staged = Go("StagedCat", canvas).Add<StagedCat>().Set("catMaxResExporter", exporter);
            var cat = staged.Child<CatDisplayer>("catDisplayer");
            var rarity = Go("Rarity", cat.transform).Add<CatRarityDisplayer>();
            rarity.Child("rarityNameText");
            cat.Set("catComponentDisplayers", new List<CatComponentDisplayer> { Go("Name", cat.transform).Add<Text>().Add<CatNameDisplayer>(),
                rarity, Go("Picture", cat.transform).Add<RawImage>().Add<CatImageDisplayer>() });
            staged.Child("rarityComponentScoreText");
            Buttons(staged, "Random", "SealedRandom", "SealAll", "UnsealAll", "Apply", "Keep", "AddToCollectQueue", "AddToBreedQueue", "SaveSingleView", "ExportMaxRes");

            Buttons(Go("TestGameCenter", canvas).Add<TestGameCenter>(), "Login", "LoadUsedAchievements", "LoadAchievementsDescriptions", "ClearAchievemetns", "CompleteTestAchievement");

            // The image combinator renders its parts (placeholder art) through its own camera into a PNG.
            var combinator = Go("ImageCombinator", canvas).Add<ImageCombinator>();
            var render = combinator.Child("mainObjectToRender", null, false).transform;
            var parts = new List<ImageCombinator.Part>();
            foreach (var part in new[] { "Body", "Face" })
                parts.Add(new ImageCombinator.Part { name = part, image = Go(part, render).Add<Image>(), sprites = new List<Sprite> { Resources.Load<Sprite>(part + "0"), Resources.Load<Sprite>(part + "1") } });
            combinator.Set("parts", parts);
            var camera = Go("CameraToFile", combinator.transform).Add<Camera>();
            camera.targetTexture = Texture("ImageCombinatorTexture", 256);
            combinator.Set("cameraToFile", camera.Add<CameraToFile>());
            var images = Go("TestImageCombinator", canvas).Add<TestImageCombinator>().Set("imageCombinator", combinator);
            images.Child("displayImage");
            Buttons(images, "GenerateRandom", "Generate");

            Buttons(Go("Test_General", canvas).Add<Test_General>().Set("dialogueInfo",
                new ModalDialogue.DialogueInfo { title = "Test", content = "A test dialogue", okButton = "OK", hasCloseButton = true }), "ShowDialogue");
            var thumbnail = Go("CatThumbnail", canvas).Add<Test_CatThumbnailBeginDrag>();
            thumbnail.Child("test_drag", null, false).Add<Test_DragCatThumbnail>();
        }

        /// <summary>A button per method of target, named and labelled after it.</summary>
        static void Buttons(Component target, params string[] methods)
        {
            foreach (var m in methods) Button(m, target.transform, m).OnClick(target, m);
        }

        /// <summary>The button a field of owner refers to, labelled and calling owner's method.</summary>
        static void Pressed(Component owner, string field, string method)
        {
            var b = owner.Child<Button>(field);
            b.Add<Text>().text = method;
            b.OnClick(owner, method);
        }

    }
}

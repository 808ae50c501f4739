// The tutorial: Tutorial with its fog (a tap on it goes to the current narrative), raycast blocker and narrative overlay
// (guide, text bubble, pointer, continue button), begun when the loading has finished; its stages in order, each with its
// narrative and the objects it lifts over the fog: collect a cat, see it, keep it, open the inventory, open the cat.
using System.Collections.Generic;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    /// <summary>Stands in for a rect stretched over the whole screen (anchors 0,0 to 1,1): its graphic catches every tap on what it covers.</summary>
    public class FullScreen : MonoBehaviour { }

    public static partial class MainScene
    {
        static partial void TutorialOverlay()
        {
            var tutorial = entry.Child<Tutorial>("tutorial", canvas);
            var stages = tutorial.Child("stagesRoot").transform;
            var fog = tutorial.Child("fogObject", null, false);
            fog.Add<Image>().sprite = Resources.Load<Sprite>("TutorialFog");
            fog.Add<FullScreen>();
            fog.Add<Button>().OnClick(tutorial, "TappedOnFog");
            tutorial.On("showFogDelegate", fog, "SetActive", true).On("hideFogDelegate", fog, "SetActive", false);
            var blocker = tutorial.Child("raycastBlockerObject", null, false);
            blocker.Add<Image>();
            blocker.Add<FullScreen>();
            var narrative = tutorial.Child<TutorialNarrative>("tutorialNarrative");
            var root = narrative.Child("rootObject", null, false).transform;
            narrative.Child("guideObject", root);
            narrative.Child("narrativeText", narrative.Child("bubbleObject", root).transform);
            narrative.Child("pointerObject", root);
            var next = narrative.Child("continueButton", root);
            next.Add<Text>().text = "Continue";
            next.Add<Button>().OnClick(tutorial, "NextStage");
            tutorial.On("onFinish", tutorial, "HideFog").On("onFinish", narrative, "SetActive", false).On("onFinish", blocker, "SetActive", false);
            LoadingScene.Controller?.On("onFinshedTasks", tutorial, "BeginIfNotCompleted"); // none when the Demo scene loads Main

            var view = Named(canvas, "CollectScreen").GetComponent<CollectorView>();
            var collect = (Button)view.Get("collectButton");
            var collectLifted = Lift(collect.gameObject, collect.onClick);
            var box = Lift((GameObject)view.Get("collectResultBox"), (UnityEventBase)view.Get("onCatFinishedExposure"));
            var keepButton = Named(((GameObject)view.Get("sellKeepButtons")).transform, "KeepButton").GetComponent<Button>();
            var keep = Lift(keepButton.gameObject, keepButton.onClick);
            var shown = Go("SharedTutorialObjects", tutorial.transform).Add<SharedTutorialObjects>().Set("tutorialObjects", new List<TutorialObject> { box });
            var tab = Lift(entry.mainScreensSwitcher.inventoryToggle.gameObject, entry.mainScreensSwitcher.inventoryToggle.onValueChanged);

            Stage(stages, "Welcome", "Welcome, %-playerName%! Let's find your first cat.", next: true, blocker: true);
            Stage(stages, "Collect", "Tap Collect to look for a cat.", collectLifted);
            Stage(stages, "Collecting", null, fog: false, blocker: true).Set("conditionObjects", new List<TutorialObject> { box });
            Stage(stages, "Result", "Here is your cat! Its name, rarity and value are shown here. Tap anywhere to go on.").Set("dynamicHighlightObjects", shown);
            Stage(stages, "Keep", "Tap Keep to take it home.", keep).Set("dynamicHighlightObjects", shown);
            Stage(stages, "Inventory", "The cats you keep live in your inventory. Open it.", tab);
            Stage(stages, "Cats", "Here are all your cats.", fog: false, blocker: true).Set("nextStageTimer", 2f);
            var inventory = Named(canvas, "InventoryScreen");
            Lift(((Component)inventory.GetComponentInChildren<CatThumbnailView>(true).Get("catDisplayer")).gameObject);
            var first = inventory.Add<FirstCatInInventoryTutorialObject>();
            Stage(stages, "FirstCat", "Tap your cat to see it up close.").Set("dynamicHighlightObjects", first).Set("dynamicConditionObjects", first);
            Stage(stages, "SingleView", "Here you can name your cat, make it a favourite or share it. Have fun collecting!", next: true, fog: false, blocker: true);
        }

        /// <summary>A stage; the object it asks to use is lifted over the fog, pointed at and its condition. With a text, its narrative:
        /// the continue button goes on (next), else using the object, else a tap on the fog.</summary>
        static TutorialStage Stage(Transform root, string name, string text, TutorialObject use = null, bool next = false, bool fog = true, bool blocker = false)
        {
            var stage = Go(name, root).Add<TutorialStage>().Set("showFog", fog).Set("showRaycastBlocker", blocker);
            if (use != null) stage.Set("highlightObjects", new List<TutorialObject> { use }).Set("conditionObjects", new List<TutorialObject> { use });
            if (text == null) return stage;
            var narrative = stage.Child<TutorialNarrativeInstance>("narrativeInstance");
            narrative.useNarrativeText = narrative.useDynamicText = true;
            narrative.narrativeText = text;
            narrative.bubbleSize = new Vector2(600, 200);
            narrative.showContinueButton = next;
            narrative.usePointer = use != null;
            narrative.followingTransform = use?.transform;
            if (use == null && !next && fog) narrative.On("onTapOnFog", narrative, "NextStage");
            return stage;
        }

        /// <summary>Makes an object liftable over the fog; with an event, that event advances the stage it is the condition of.</summary>
        static TutorialObject Lift(GameObject go, UnityEventBase advance = null)
        {
            var lifted = go.Add<TutorialObject>();
            advance?.AddPersistentListener(lifted, "NextStageConditionally");
            return lifted;
        }
    }
}

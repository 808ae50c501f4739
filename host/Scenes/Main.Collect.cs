// The collect screen: CollectorView with its Collect button, boxes and result box; auto collect and its unlock; scripted luck.
using System.Collections.Generic;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    /// <summary>Stands in for an animator state's animation events: raised when its object is enabled, or when played again.</summary>
    public class AnimationEvents : MonoBehaviour
    {
        /// <summary>
        /// Listeners are wired persistently by the scene code through On, and stay across enables.
        /// </summary>
        [SerializeField] UnityEvent onPlay = new UnityEvent();

        /// <summary>
        /// Fires on every enable, so a box that is hidden and shown again replays its events.
        /// Listeners must be wired while the object is inactive, or the first enable fires with
        /// none.
        /// </summary>
        public void OnEnable() => Play();

        /// <summary>
        /// Replays without toggling the object, for a box that stays visible between results.
        /// </summary>
        public void Play() => onPlay.Invoke();
    }

    public static partial class MainScene
    {
        /// <summary>
        /// Builds the collect screen under the canvas. The Collect button, sell and keep buttons,
        /// collecting box and result box are each set into the CollectorView field of the same
        /// name.
        /// </summary>
        static void Collect()
        {
            var view = Go("CollectScreen", canvas).Add<CollectorView>();
            var collect = view.Child<Button>("collectButton");
            collect.Add<Text>().text = "Collect";
            collect.OnClick(view, "StartCollect");
            // Hidden at first. Both buttons call the view directly.
            var sellKeep = view.Child("sellKeepButtons", null, false).transform;
            Button("KeepButton", sellKeep, "Keep").OnClick(view, "Keep");
            Button("SellButton", sellKeep, "Sell").OnClick(view, "Sell");
            view.Child("notCollectingBox");
            // The field name is already capitalised, so the object keeps it as is.
            var collecting = view.Child("CollectingBox", null, false);
            collecting.Add<Text>().text = "Collecting";
            // While collecting, the main buttons (Collect and the tabs) are off until the initial view is back.
            MainButton(collect);
            var buttons = entry.mainButtonsActivationDelegator;
            // The collecting box starts inactive, so each time it appears the main buttons are
            // disabled. The view's initial-view event enables them again.
            collecting.Add<AnimationEvents>().On("onPlay", buttons, "Disable");
            view.On("onSetIntialView", buttons, "Enable");

            // The result box: the cat's name, rarity, picture and stand, its cost once exposed, the results count, a particle object per rarity.
            var result = view.Child("collectResultBox", null, false).transform;
            var cat = view.Child<CatDisplayer>("catDisplayer", result);
            var parts = new List<CatComponentDisplayer>();
            parts.Add(Go("Name", cat.transform).Add<Text>().Add<CatNameDisplayer>());
            var rarity = Go("Rarity", cat.transform).Add<CatRarityDisplayer>();
            rarity.Child<Text>("rarityNameText");
            rarity.Child<Image>("rarityIcon");
            parts.Add(rarity);
            parts.Add(Go("Picture", cat.transform).Add<RawImage>().Add<CatImageDisplayer>());
            var stand = Go("Stand", cat.transform).Add<CatStandDisplayer>();
            stand.Child<Image>("image");
            parts.Add(stand);
            cat.Set("catComponentDisplayers", parts);
            var cost = Label("Cost", result, "").Add<CatCostDisplayer>();
            cost.Set("formatedText", cost.GetComponent<Text>().Formated("{0}"));
            view.Set("catCostDisplayer", cost);
            view.Child<Text>("resultsCountText", view.Child("resultsCountObject", result, false).transform);
            // Six exposure times and six particle objects (A to F). Only the last time is longer,
            // at 5 seconds.
            view.Set("catExposureDurations", new List<float> { 3f, 3f, 3f, 3f, 3f, 5f });
            var particles = new List<GameObject>();
            foreach (var r in new[] { "A", "B", "C", "D", "E", "F" }) particles.Add(Go("RareParticleSystem" + r, result, false));
            view.Set("rareParticleSystems", particles);
            // Showing the result box exposes the cat, then shows its particles, in the order the
            // listeners were added.
            var reveal = result.gameObject.Add<AnimationEvents>().On("onPlay", view, "ExposeCurrentCollectedCat").On("onPlay", view, "ShowRareParticleSystem");

            // Keeping or selling one of several results shows the next; the last one brings the initial view back.
            foreach (var e in new[] { "onKeepCat", "onSellCat" }) view.On(e, view, "ViewCurrentCollectedCat").On(e, reveal, "Play");
            foreach (var e in new[] { "onKeepLastCat", "onSellLastCat" }) view.On(e, view, "SetInitialView");

            AutoCollect(view, collect);
            // Each event pins one rarity, since its minimum equals its maximum: C at a collect
            // count of 1, D at 4.
            entry.scriptedLuck.Set("luckEvents", new List<LuckEvent>
            {
                new LuckEvent { name = "Second collect", catRarityMin = CatRarity.C, catRarityMax = CatRarity.C, collectsCount = 1 },
                new LuckEvent { name = "Fifth collect", catRarityMin = CatRarity.D, catRarityMax = CatRarity.D, collectsCount = 4 },
            });
        }

        /// <summary>Hands a main button to the main buttons' delegator, which turns it off and on.</summary>
        static void MainButton(Selectable button)
        {
            // Two pairs: the delegator's enable dispatcher sets the button interactable, its
            // disable dispatcher sets it not.
            foreach (var (dispatcher, on) in new[] { ("onEnable", true), ("onDisable", false) })
            {
                var e = new UnityEvent();
                // Calls the interactable property's setter by its method name, with a fixed true
                // or false.
                e.AddPersistentListener(button, "set_interactable", on);
                ((List<UnityEvent>)entry.mainButtonsActivationDelegator.Get(dispatcher).Get("events")).Add(e);
            }
        }

        /// <summary>The auto-collect controls (shown once unlocked), its minimum-rarity popup and its unlock item.</summary>
        static void AutoCollect(CollectorView view, Button collect)
        {
            // Builds the auto-collect controls, its settings popup and its store item.
            var auto = Go("AutoCollect", view.transform).Add<AutoCollect>().Set("collectorView", view);
            var controls = Go("AutoCollectControls", auto.transform, false);
            // The controls start hidden, and AutoCollect's show and hide delegates switch them on
            // and off.
            auto.On("showDelegate", controls, "SetActive", true).On("hideDelegate", controls, "SetActive", false);
            var play = Button("PlayButton", controls.transform, "Auto");
            // Stop starts hidden. Play and stop swap places on the play and stop events, so only
            // one shows at a time.
            var stop = Button("StopButton", controls.transform, "Stop", false);
            play.OnClick(auto, "Play");
            stop.OnClick(auto, "SetStopFlag");
            auto.On("onPlay", play.gameObject, "SetActive", false).On("onPlay", stop.gameObject, "SetActive", true)
                .On("onStop", stop.gameObject, "SetActive", false).On("onStop", play.gameObject, "SetActive", true);
            // A manual collect hides the auto controls unless auto collect is running.
            collect.OnClick(auto, "HideIfNotPlaying");
            // Each finished exposure schedules the next cat. The initial view schedules the next
            // collect and shows the controls if unlocked.
            view.On("onCatFinishedExposure", auto, "NextCatDelay").On("onSetIntialView", auto, "CollectDelay").On("onSetIntialView", auto, "ShowIfAutoCollectUnlocked");

            var popup = Go("AutoCollectSettingPopup", canvas, false).Add<AutoCollectSettingPopup>();
            var minimum = Go("MinimumRarity", popup.transform).Add<CatRarityDisplayer>();
            minimum.Child<Text>("rarityNameText");
            popup.Set("catRarityDisplayer", minimum);
            Button("NextRarityButton", popup.transform, "Next").OnClick(popup, "SetNextRarity");
            Button("CloseButton", popup.transform, "Close").OnClick(popup.gameObject, "SetActive", false);
            var setting = Button("AutoCollectSettingButton", controls.transform, "Minimum rarity");
            // The popup is activated before its rarity display is updated, as the listeners run in
            // that order.
            setting.OnClick(popup.gameObject, "SetActive", true);
            setting.OnClick(popup, "UpdateCurrentRarity");

            var item = Go("AutoCollectStoreItem", view.transform).Add<AutoCollectStoreItem>();
            var store = item.Child("storeItemObject");
            item.Set("text", Label("Text", store.transform, "").Formated("Unlock auto collect: {0}"));
            var unlock = Button("UnlockButton", store.transform, "Unlock");
            item.Set("unlockButton", unlock);
            unlock.OnClick(item, "TryUnlock");
            // Added after TryUnlock, so the controls are shown only once the unlock attempt has
            // run.
            unlock.OnClick(auto, "ShowIfAutoCollectUnlocked");
        }
    }
}

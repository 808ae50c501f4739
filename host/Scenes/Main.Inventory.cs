// The inventory screen: the cat list (rows of thumbnails), count and sort labels, and the single view of one cat.
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Builds the inventory screen: header labels and sort toggle, the scrolling cat list with
        /// its row and thumbnail prototypes, and the empty-list text. The single view the
        /// thumbnails open is built last.
        /// </summary>
        static partial void InventoryScreens()
        {
            var screen = Go("InventoryScreen", canvas).Add<CatListViewRootController>();
            // The analytics screen name is set while the screen is enabled and cleared when it is
            // disabled.
            screen.Add<FMod.AnalyticsScreenSetter>().Set("screenName", "Inventory").Set("clearScreenOnDisable", true);
            var header = Go("Header", screen.transform).transform;
            Label("CatsCount", header, "").Add<CatsCountDisplayer>();
            // Formated returns the FormatedText, so the sort mode displayer goes on the same
            // label.
            Label("SortMode", header, "").Formated("Sorted by {0}").Add<CatSortModeDisplayer>();
            // Eight texts: a normal and an inversed one for each of time, favourite, rarity and
            // name.
            Label("SortOrder", header, "").Add<CatSortOrderDecriptionDisplayer>().Set("timeNormal", "Newest first").Set("timeInversed", "Oldest first")
                .Set("favoriteNormal", "Favourites first").Set("favoriteInversed", "Favourites last").Set("rarityNormal", "Rarest first")
                .Set("rarityInversed", "Commonest first").Set("nameNormal", "A to Z").Set("nameInversed", "Z to A");
            var sort = Go("CatSortOrderToggle", header).Add<CatSortOrderToggle>();
            sort.Add<Button>().OnClick(sort, "ToggleSortOrder");
            // Only one of the two objects is meant to show, marking the current order with "v" or
            // "^".
            sort.Child("normalSortObject").Add<Text>().text = "v";
            sort.Child("inverseSortObject").Add<Text>().text = "^";

            // Child names the object ListView and sets the root controller's field. Add returns
            // the list component if the object already has one.
            var list = screen.Child("listView").Add<CatListView>();
            Size(list, 720, 1000);
            // The list reads its scroller from its own object. A row is 240 tall inside a 720 by
            // 1000 view.
            list.Set("enhancedScroller", list.GetComponent<EnhancedScroller>()).Set("rowHeight", 240f);
            // Content starts at height 0, and grows as rows are added.
            list.GetComponent<ScrollRect>().content = Size(Go("Content", list.transform), 720, 0);
            var row = Go("CatsRow", list.transform).Add<CatsRow>();
            list.Set("catsRowPrototype", row).Set("additionalView", Go("AdditionalView", list.transform).Add<EnhancedScrollerCellView>());
            var thumb = Go("CatThumbnailView", row.transform).Add<CatThumbnailView>();
            // Renames each copy after its place in the row.
            thumb.Add<IndexedName>();
            thumb.Add<Button>().OnClick(thumb, "ShowSingleView");
            row.Set("catThumbnailViewPrototype", thumb);
            var shown = thumb.Child<CatDisplayer>("catDisplayer");
            var favourite = Go("Favourite", shown.transform).Add<CatFavouriteDisplayer>();
            favourite.Child("isOnObject").Add<Text>().text = "Favourite";
            favourite.Child("isOffObject");
            // Each thumbnail shows five parts: picture, name, rarity, id and favourite mark.
            shown.Set("catComponentDisplayers", new List<CatComponentDisplayer> { Image(shown.transform, CatImageDisplayer.CatImageType.Thumbnail),
                Label("Name", shown.transform, "").Add<CatNameDisplayer>(), Rarity(shown.transform), Id(shown.transform), favourite });
            screen.Child("emptyView").Add<Text>().text = "No cats yet";
            // Every thumbnail copied from this prototype refers to the one single view. It is
            // built outside the row, so copies keep pointing at it.
            thumb.Set("catSingleView", SingleView(screen.transform));
        }

        /// <summary>One cat: its picture swiper, name field, labels, favourite toggle, sound, more info and sell/share buttons.</summary>
        static CatSingleView SingleView(Transform parent)
        {
            // Hidden until a thumbnail opens it. The show and hide delegates switch the object on
            // and off.
            var view = Go("CatSingleView", parent, false).Add<CatSingleView>();
            view.On("showDelegate", view.gameObject, "SetActive", true).On("hideDelegate", view.gameObject, "SetActive", false);

            var swiper = view.Child<CatSingleViewSwiper>("catSingleViewSwiper");
            Size(swiper, 600, 600);
            // The swiper scrolls sideways through single-view cells, each showing only the cat's
            // picture.
            swiper.GetComponent<EnhancedScroller>().scrollDirection = EnhancedScroller.ScrollDirectionEnum.Horizontal;
            // Content starts at width 0 and height 600, so cells are laid out across.
            swiper.GetComponent<ScrollRect>().content = Size(Go("Content", swiper.transform), 0, 600);
            var cell = swiper.Child<CatSingleViewSwipeCell>("catSingleViewSwipeCell");
            var picture = cell.Child<CatDisplayer>("catDisplayer");
            picture.Set("catComponentDisplayers", new List<CatComponentDisplayer> { Image(picture.transform, CatImageDisplayer.CatImageType.SingleView) });

            var shown = view.Child<CatDisplayer>("catDisplayer");
            var name = Go("CatNameInputField", shown.transform).Add<InputField>().Add<CatNameInputField>();
            var toggle = Label("CatFavouriteToggle", shown.transform, "Favourite").Add<Toggle>().Add<CatFavouriteToggle>();
            var sound = Button("CatSoundPlayer", shown.transform, "Play sound").Add<CatSoundPlayer>();
            // Each time the sound player receives a cat, the name field is enabled unless the cat
            // is legendary.
            sound.Set("audioSource", sound.Add<AudioSource>()).On("onSetData", name, "EnableIfNotLegendary");
            sound.GetComponent<Button>().OnClick(sound, "Play");
            var cost = Label("Cost", shown.transform, "");
            shown.Set("catComponentDisplayers", new List<CatComponentDisplayer> { name, Rarity(shown.transform), Id(shown.transform),
                cost.Add<CatCostDisplayer>().Set("formatedText", cost.Formated("Sells for {0}")), toggle, sound });

            var info = view.Child<CatMoreInfoPopupController>("catMoreInfoPopupController", null, false);
            // Each entry is field:format. "idText:ID {0}" sets the idText field to a FormatedText
            // with format "ID {0}".
            foreach (var f in new[] { "idText:ID {0}", "timeOfBirthText:Born {0}", "rarityText:Rarity {0}", "rarityScoreText:Score {0}" })
                info.Child<FormatedText>(f.Split(':')[0]).Set("format", f.Split(':')[1]);
            Button("CloseButton", info.transform, "Close").OnClick(info.gameObject, "SetActive", false);

            // Labels drop "Button": "MoreInfoButton" shows "MoreInfo". This CloseButton hides the
            // view, and is separate from the popup's one above.
            foreach (var (button, method) in new[] { ("MoreInfoButton", "ShowMoreInfo"), ("SellButton", "Sell"), ("ShareButton", "ShareCatImage"), ("CloseButton", "Hide") })
                Button(button, view.transform, button.Replace("Button", "")).OnClick(view, method);
            return view;
        }

        static CatImageDisplayer Image(Transform parent, CatImageDisplayer.CatImageType type) =>
            Go("Image", parent).Add<RawImage>().Add<CatImageDisplayer>().Set("catImageType", type);

        static CatRarityDisplayer Rarity(Transform parent)
        {
            var text = Label("Rarity", parent, "");
            // The label's own Text is the displayer's rarity text.
            return text.Add<CatRarityDisplayer>().Set("rarityNameText", text);
        }

        static CatIdDisplayer Id(Transform parent)
        {
            var text = Label("Id", parent, "");
            return text.Add<CatIdDisplayer>().Set("text", text);
        }

        static RectTransform Size(Component c, float width, float height) => Size(c.gameObject, width, height);

        /// <summary>
        /// Add returns an existing RectTransform if there is one. Otherwise it adds one, which
        /// replaces the plain Transform.
        /// </summary>
        static RectTransform Size(GameObject go, float width, float height)
        {
            var rect = go.Add<RectTransform>();
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        /// <summary>Copies of a cell inside a list cell carry their place: CatThumbnailView0, 1, 2 in a row.</summary>
        sealed class IndexedName : MonoBehaviour
        {
            /// <summary>
            /// Drops "(Clone)" and any trailing digits, then appends the sibling index. A third
            /// copy becomes "CatThumbnailView2" however often it has been renamed.
            /// </summary>
            void Awake() => name = name.Replace("(Clone)", "").TrimEnd("0123456789".ToCharArray()) + transform.GetSiblingIndex();
        }
    }
}

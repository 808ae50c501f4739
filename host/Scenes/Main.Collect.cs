// The collect screen: CollectorView with its Collect button, boxes and result box.
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host.Scenes
{
    public static partial class MainScene
    {
        static void Collect()
        {
            var view = Go("CollectScreen", canvas).Add<CollectorView>();
            var collect = view.Child<Button>("collectButton");
            collect.Add<Text>().text = "Collect";
            collect.OnClick(view, "StartCollect");
            view.Child("sellKeepButtons", null, false);
            view.Child("notCollectingBox");
            view.Child("CollectingBox", null, false).Add<Text>().text = "Collecting";
            var result = view.Child("collectResultBox", null, false).transform;
            view.Child("catDisplayer", result);
            view.Child<Text>("resultsCountText", view.Child("resultsCountObject", result, false).transform);
        }
    }
}

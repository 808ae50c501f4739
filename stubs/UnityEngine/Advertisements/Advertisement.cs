// Stands in for the Unity Ads part of the engine: always ready; a shown ad ends Finished on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Advertisement shown: " + placementId);
            Engine.NextFrame(() => showOptions?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}

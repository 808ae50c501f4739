using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace TELRANOR
{
    public class UnityInterstialAds : FMod.InterstitialAds
    {
        const string PlacementId = "video";

        public override bool IsAvailable
        {
            get
            {
                return Advertisement.IsReady(PlacementId);
            }
        }

        public override void Show(Action onClosedCallback = null)
        {
            var showOptions = new ShowOptions()
            {
                resultCallback = rs =>
                {
                    
                    if (onClosedCallback != null)
                    {
                        onClosedCallback();
                    }
                }
            };

            Advertisement.Show(PlacementId, showOptions);
        }
    }
}

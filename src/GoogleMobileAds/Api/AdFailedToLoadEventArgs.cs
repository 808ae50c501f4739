/*
 * Carries a failure message as event data for a handler of an ad that failed to load.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message
        {
            get;
            set;
        }
    }
}

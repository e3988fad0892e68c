/*
 * Event data for an ad that failed to load, holding its message text.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message {get; set;}
    }
}

using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Exposes the ad loader callbacks.
    public interface IAdLoaderClient
    {
        // Raised when a native ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an Custom Native Ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Nothing is returned; the outcome arrives through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}

/*
 * Contract for a platform ad loader client: subscribe to the failure and custom template events,
 * then call LoadAd with a request.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Calls the AdLoader to load an ad.
        void LoadAd(AdRequest request);
    }
}

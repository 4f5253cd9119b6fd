/*
 * Enumerations for a gender value and the native ad types a loader can request.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum NativeAdType
    {
        /// Native ad that can support templates, custom rendering, and auto-rendering.
        CustomTemplate
    };
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// It represents the type of ad that is being requested. NativeAdType must be set for an
    /// AdRequest and the items specified in the ad request's NativeAdOptions must match the
    /// NativeAdType.
    /// </summary>
    public enum NativeAdType {
        /// <summary>
        /// Configures an ad request to receive a custom native ad.
        /// </summary>
        CustomTemplate,
    }
  }

using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Gives access to one custom native ad. The keys passed to GetText, GetImageByteArray and
    /// PerformClick are the asset names listed by GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the ID of the template associated with this custom native ad.
        string GetTemplateId();

        // Returns the bytes of an image asset given its corresponding key.
        byte[] GetImageByteArray(string key);

        // Returns the names of the available assets defined in this custom native ad.
        List<string> GetAvailableAssetNames();

        // Returns a text asset given its corresponding key.
        string GetText(string key);

        // Notifies Google Mobile Ads SDK that the specified asset was clicked.
        void PerformClick(string assetName);

        // Used to record an impression of the custom native ad.
        void RecordImpression();
    }
}

/*
 * Contract for reading a loaded custom native template ad: its template ID, and its image bytes
 * and text looked up by asset name, plus reporting clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Image and text lookups return null when the key has no such asset, so callers must check
    /// before use.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID for the custom native ad.
        string GetTemplateId();

        // Returns the bytes for the image asset associated with the provided key.
        // Returns null if no such image exists.
        byte[] GetImageByteArray(string key);

        // Gets the available asset names of the unified native ad.
        List<string> GetAvailableAssetNames();

        // Returns the string for the text asset associated with the provided key.
        // Returns null if no such text exists.
        string GetText(string key);

        // Simulates a click by passing the corresponding asset name.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Per-platform client for one-time SDK setup and app-wide ad audio settings.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the volume of the application to which the value is applied.
        void SetApplicationVolume(float volume);

        // Mutes or unmutes the application volume.
        void SetApplicationMuted(bool muted);
    }
}

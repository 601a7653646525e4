namespace GoogleMobileAds.Common
{
    // A singleton that configures global ad settings.
    public interface IMobileAdsClient
    {
        // Called once during plugin initialization to provide the app ID.
        void Initialize(string appId);

        // Allows changing whether ad sounds are muted or not. A value of 1 is full volume, 0 is
        // muted.
        void SetApplicationVolume(float volume);

        // Allows changing whether ad sounds are muted or not.
        void SetApplicationMuted(bool muted);

        // iOS only. Allows changing whether or not when entering the background, ad playing should
        // be paused. Default is iOS = true.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}

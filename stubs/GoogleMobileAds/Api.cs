// Stand-in for the Google Mobile Ads plugin: the request, event argument and rewarded-video types
// that the game uses. No ad network is reached: a load always succeeds, and showing an ad reports
// it watched to the end (reward) and then closed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd m_Instance;
        bool m_Loaded;

        public static RewardBasedVideoAd Instance => m_Instance ?? (m_Instance = new RewardBasedVideoAd());

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) { m_Loaded = true; }

        public bool IsLoaded() => m_Loaded;

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

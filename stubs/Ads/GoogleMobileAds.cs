// Stand-in for the Google Mobile Ads SDK (not its code): only the types and members that src/ calls.
// Each call prints what it shows; a shown interstitial is closed by the viewer at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        internal int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { }

        public void Show()
        {
            Debug.Log("ad: AdMob interstitial shown");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { }
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        bool shown;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.size = size; this.position = position; }

        public void LoadAd(AdRequest request)
        {
            shown = true;
            Debug.Log("ad: AdMob banner " + size.width + "x" + size.height + " at " + position);
        }

        public void Destroy()
        {
            if (shown) Debug.Log("ad: AdMob banner closed");
            shown = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>
        /// Loads nothing and raises no events, unlike the SDK, which requests a rewarded video and
        /// reports its load or failure.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId) { }
    }
}

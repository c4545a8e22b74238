// Stand-in for the Chartboost SDK (not its code): only the types and members that src/ calls.
// Each call prints what it shows; a rewarded video plays to its end.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation MainMenu = new CBLocation("MainMenu");
        public override string ToString() { return name; }
    }

    public enum CBImpressionError { Internal, NoAdFound }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        // A new scene's scripts subscribe again; the host drops the old scene's handlers.
        internal static void Reset()
        {
            didCompleteRewardedVideo = null;
            didFailToLoadInterstitial = null;
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("ad: Chartboost interstitial at " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Debug.Log("ad: Chartboost rewarded video at " + location);
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
        }
    }
}

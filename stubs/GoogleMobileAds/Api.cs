// Stand-in for the Google Mobile Ads network (GoogleMobileAds.Api): no ads are fetched. An ad is
// loaded as soon as it is asked for. A banner is shown or hidden over the game (Host prints it);
// an interstitial is shown and closed at once, and counted; showing a loaded rewarded video
// rewards the player at once with the reward set for its ad unit (Host sets it). A shown ad
// needs loading again.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public double Amount;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        internal static List<BannerView> views = new List<BannerView>();
        internal bool visible = true;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { views.Add(this); }

        public void LoadAd(AdRequest request) { }

        public void Show() { visible = true; }

        public void Hide() { visible = false; }
    }

    public class InterstitialAd
    {
        internal static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown++;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        internal Reward reward = new Reward();
        string loadedUnit;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { loadedUnit = adUnitId; }

        public bool IsLoaded() { return loadedUnit != null; }

        public void Show()
        {
            if (loadedUnit == null) return;
            loadedUnit = null;
            OnAdRewarded?.Invoke(this, new Reward { Amount = reward.Amount });
        }
    }
}

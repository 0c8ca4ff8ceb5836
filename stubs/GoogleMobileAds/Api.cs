// Stand-in for the Google Mobile Ads network (GoogleMobileAds.Api): no ads are fetched or shown.
// A rewarded video is loaded as soon as it is asked for, and showing a loaded one rewards the
// player at once with the reward set for its ad unit (Host sets it), then needs loading again.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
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
            OnAdRewarded?.Invoke(this, new Reward { Type = reward.Type, Amount = reward.Amount });
        }
    }
}

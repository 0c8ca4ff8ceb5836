/*
 * Shows Google Mobile Ads. Start loads a bottom banner, hides it until ShowBanner is called, and
 * loads an interstitial. Instance is set in Awake.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsController : MonoBehaviour
{
    public static AdsController Instance;
    public string bannerId, interstitialId;
    BannerView banner;
    InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
        banner.Hide();
        RequestFull();
    }

    void RequestFull()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowBanner()
    {
        banner.Show();
    }

    public void HideBanner()
    {
        banner.Hide();
    }

    public void ShowFull()
    {
        // If the interstitial has not loaded yet, the call does nothing and no new request is
        // made.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // A shown interstitial has to be loaded again, so a new one is requested at once for
            // the next ShowFull.
            RequestFull();
        }
    }
}

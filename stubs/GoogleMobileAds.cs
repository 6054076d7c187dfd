// Stand-in for the Google Mobile Ads plugin (namespace GoogleMobileAds.Api), an ad service that no
// registry serves: it shows and fetches nothing, keeps whether the video is loaded, and logs
// each call.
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        // A banner shows as soon as it has loaded.
        public void LoadAd(AdRequest request)
            => Console.WriteLine($"Ads: banner {adUnitId} shown");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine($"Ads: video {adUnitId} loaded");
        }

        public bool IsLoaded() => loaded;

        // An interstitial shows once; a new one is loaded for the next time.
        public void Show()
        {
            loaded = false;
            Console.WriteLine($"Ads: video {adUnitId} shown");
        }
    }
}

// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): it shows no ad. Requests keep
// their extras; an interstitial is ready once it was requested and no longer once shown, and shows are
// counted; the banner that is loaded and not destroyed is BannerView.shown.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; private set; }

        public class Builder
        {
            readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build() => new AdRequest { Extras = new Dictionary<string, string>(extras) };
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        public static BannerView shown;
        public readonly string adUnitId;
        public AdRequest request;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest adRequest)
        {
            request = adRequest;
            shown = this;
        }

        public void Destroy()
        {
            if (shown == this)
            {
                shown = null;
            }
        }
    }

    public class InterstitialAd
    {
        public static int shows;
        public readonly string adUnitId;
        public AdRequest request;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest adRequest) => request = adRequest;

        public bool IsLoaded() => request != null;

        public void Show()
        {
            if (request != null)
            {
                request = null;
                shows++;
            }
        }
    }
}

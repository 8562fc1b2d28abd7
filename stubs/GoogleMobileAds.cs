// Stand-in for the mobile ads plug-in. Nothing is fetched: a loaded ad is a blank placeholder, and
// each ad keeps whether it is loaded and shown.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public bool Loaded { get; private set; }
        public bool Shown { get; private set; }

        public void LoadAd(AdRequest request) => Loaded = true;
        public void Show() => Shown = Loaded;
        public void Hide() => Shown = false;
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }

        public bool Shown { get; private set; }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() => Shown = loaded;

        bool loaded;
    }
}

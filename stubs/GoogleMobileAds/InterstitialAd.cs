// Stand-in for the Google Mobile Ads interstitial: no ad service is reached; a load succeeds at once and
// showing the ad is told through the engine host's output.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show() { UnityEngine.EngineHost.Output("ad: interstitial shown"); }
    }
}

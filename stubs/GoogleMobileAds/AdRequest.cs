// Stand-in for the Google Mobile Ads request and its builder: it carries nothing, as no ad service is reached.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }
}

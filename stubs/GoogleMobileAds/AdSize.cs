// Stand-in for the Google Mobile Ads banner size, named by the banner client interface; no banner is shown.
namespace GoogleMobileAds.Api
{
    public class AdSize { }
}

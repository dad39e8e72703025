// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.CustomNativeTemplateAd): only the type, as CustomNativeEventArgs names it and nothing shows one.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}

/*
 * Native ad formats an ad loader may request; only custom templates.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}

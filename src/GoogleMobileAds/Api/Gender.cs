/*
 * Gender values for ad targeting, with Unknown as the first value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}

// Plain stand-in for Google Mobile Ads' banner: there is no ad service here, so there is nothing to load, show or hide.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static AdSize SmartBanner { get; } = new AdSize(0, 0);

        public AdSize(int p_Width, int p_Height)
        {
        }
    }

    public class BannerView
    {
        public BannerView(string p_AdUnitId, AdSize p_AdSize, AdPosition p_Position)
        {
        }

        public void LoadAd(AdRequest p_Request)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}

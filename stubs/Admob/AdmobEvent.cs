// Stand-in for the AdMob plug-in's AdmobEvent: the event names the ad service reports.
namespace admob
{
    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdOpened = "onAdOpened";
        public const string onAdClosed = "onAdClosed";
        public const string onAdLeftApplication = "onAdLeftApplication";
    }
}

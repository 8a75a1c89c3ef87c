using UnityEngine;

public static class AdsController 
{
    public delegate void VideoAdClosed();
    public delegate void VideoAdFailed();

    public delegate void InterstitialAdClosed();
    public delegate void InterstitialAdFailed();

    public static event VideoAdClosed OnVideoAdClosed = null;
    public static event InterstitialAdClosed OnInterstitialAdClosed = null;
    public static event VideoAdFailed OnVideoAdFailed = null;
    public static event InterstitialAdFailed OnInterstitialAdFailed = null;

    /// <summary>
    /// Only the closed callback is called, straight away; the failure callback and the static
    /// events are never raised here.
    /// </summary>
    public static void ShowVideoAd(VideoAdClosed VideoAdClosedEvent = null, VideoAdFailed VideoAdFailedEvent = null)
    {

        if (VideoAdClosedEvent != null)
            VideoAdClosedEvent();
    }
    public static void ShowInterstitialAd(InterstitialAdClosed InterstitialAdClosedEvent = null, InterstitialAdFailed InterstitialAdFailedEvent = null)
    {
    }

    /// <summary>
    /// Drops every subscriber of all four static events.
    /// </summary>
    public static void ClearEvents()
    {
        OnVideoAdClosed = null;
        OnInterstitialAdClosed = null;
        OnVideoAdFailed = null;
        OnInterstitialAdFailed = null;
    }
}

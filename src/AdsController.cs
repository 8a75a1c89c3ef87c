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
    /// <summary>
    /// Shows the interstitial through the scene's AdmobManager and calls the closed callback once
    /// when it closes, or the failed callback once when it fails to load; with no AdmobManager in
    /// the scene the failed callback is called at once. The static events are not raised here.
    /// </summary>
    public static void ShowInterstitialAd(InterstitialAdClosed InterstitialAdClosedEvent = null, InterstitialAdFailed InterstitialAdFailedEvent = null)
    {
        Ads.AdmobManager manager = Object.FindObjectOfType<Ads.AdmobManager>();
        if (manager == null)
        {
            if (InterstitialAdFailedEvent != null)
                InterstitialAdFailedEvent();
            return;
        }
        Ads.AdEvent closed = null, failed = null;
        System.Action off = () =>
        {
            manager.OnInterstitialClosed -= closed;
            manager.OnInterstitialFailedToLoad -= failed;
        };
        closed = () => { off(); if (InterstitialAdClosedEvent != null) InterstitialAdClosedEvent(); };
        failed = () => { off(); if (InterstitialAdFailedEvent != null) InterstitialAdFailedEvent(); };
        manager.OnInterstitialClosed += closed;
        manager.OnInterstitialFailedToLoad += failed;
        manager.ShowInterstitial();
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

/*
 * Wraps the admob plugin's interstitial ads. Awake starts the plugin and subscribes one handler,
 * which routes each plugin event name to a private callback. The callbacks keep iBannerIsLoaded
 * and iBannerIsLoading in step with the plugin, and each raises its matching public AdEvent.
 * ShowInterstitial reads those two flags to decide what to do. It either shows the ad at once or
 * sets showIBannerAsap, so that the load callback shows the ad when loading ends. An open or a
 * load failure clears that pending request.
 */
using UnityEngine;
using System;

namespace Ads
{
	public class AdmobManager : MonoBehaviour
	{
		/// <summary>
		/// Set when a show is requested before an ad is ready. The load callback acts on it.
		/// </summary>
		bool showIBannerAsap = false;

		public bool adsEnabled { get; private set; }
        
		public string smartBannerID = "YOUR_ADMOB_SMART_BANNER_ID";
		public string iBannerOnWon = "YOUR_ADMOB_INTERSTITIAL_ON_WON_ID";
		public string iBannerOnLost = "YOUR_ADMOB_INTERSTITIAL_ON_LOST_ID";
		public string iBannerOnClose = "YOUR_ADMOB_INTERSTITIAL_ON_CLOSE_ID";
		String iBannerId = "YOUR_ADMOB_INTERSTITIAL_ID";
  
		public bool iBannerIsLoaded { get; private set; }
		public bool iBannerIsLoading { get; private set; }
        
		public event AdEvent OnInterstitialLoaded;
		public event AdEvent OnInterstitialShown;
		public event AdEvent OnInterstitialClosed;
		public event AdEvent OnInterstitialClicked;
		public event AdEvent OnInterstitialFailedToLoad;
        
		#region IBannerVoids
        
		void OnInterstitialLoad()
		{
            
			Log.instance.Add("OnInterstitialLoad");
			iBannerIsLoaded = true;
			iBannerIsLoading = false;
			if (OnInterstitialLoaded != null)
				OnInterstitialLoaded();
			// A show requested during loading is carried out here, as soon as the ad arrives.
			if (showIBannerAsap)
			{
				admob.Admob.Instance().showInterstitial();
			}
		}
        
		void OnInterstitialOpen()
		{
			Log.instance.Add("OnInterstitialOpen");
			iBannerIsLoaded = false;
			iBannerIsLoading = false;
			showIBannerAsap = false;

			if (OnInterstitialShown != null)
				OnInterstitialShown();
		}
        
		void OnInterstitialClose()
		{
			Log.instance.Add("OnInterstitialClose");
			if (OnInterstitialClosed != null)
				OnInterstitialClosed();
		}
        
		void OnInterstitialLeftApplication()
		{
			Log.instance.Add("OnInterstitialLeftApplication");
			if (OnInterstitialClicked != null)
				OnInterstitialClicked();
		}
        
		void OnInterstitialLoadingFail()
		{
			Log.instance.Add("OnInterstitialLoadingFail");
			iBannerIsLoaded = false;
			iBannerIsLoading = false;
			showIBannerAsap = false;
			if (OnInterstitialFailedToLoad != null)
				OnInterstitialFailedToLoad();
		}
        
		public void Awake()
		{
			admob.Admob.Instance().initAdmob(smartBannerID, iBannerId);
			admob.Admob.Instance().interstitialEventHandler += AdmobManager_interstitialEventHandler;
		}

		/// <summary>
		/// The event name is checked against all five plugin constants in turn, and an unmatched
		/// name is ignored.
		/// </summary>
		private void AdmobManager_interstitialEventHandler(string eventName, string msg)
		{
			if (eventName == admob.AdmobEvent.onAdLoaded)
			{
				OnInterstitialLoad();
			}

			if (eventName == admob.AdmobEvent.onAdFailedToLoad)
			{
				OnInterstitialLoadingFail();
			}

			if (eventName == admob.AdmobEvent.onAdOpened)
			{
				OnInterstitialOpen();
			}

			if (eventName == admob.AdmobEvent.onAdClosed)
			{
				OnInterstitialClose();
			}

			if (eventName == admob.AdmobEvent.onAdLeftApplication)
			{
				OnInterstitialLeftApplication();
			}
		}

		public void LoadInterstitial(String id)
		{
			Log.instance.Add("AdmobManager: LoadInterstitial");
			admob.Admob.Instance().loadInterstitial();
			iBannerIsLoading = true;
		}
        
		public void ShowInterstitial()
		{
			Log.instance.Add("AdmobManager: ShowInterstitial");
			// If an ad is loaded, it is shown now. If one is loading, the request is only marked.
			// If neither, a load is started and the request is marked, so OnInterstitialLoad shows
			// the ad.
			if (iBannerIsLoaded)
			{
				Log.instance.Add("AdmobManager: iBannerIsLoaded");
				admob.Admob.Instance().showInterstitial();
			}
			else if (iBannerIsLoading)
			{
				Log.instance.Add("AdmobManager: showIBannerAsap");
				showIBannerAsap = true;
			}
			else
			{
				showIBannerAsap = true;
				iBannerIsLoading = true;
				admob.Admob.Instance().loadInterstitial(); 
			}
			// Runs after every branch, so a loaded ad counts as used after a single show.
			iBannerIsLoaded = false;
		}
        
		public void ShowInterstitial(String id)
		{
			ShowInterstitial();
		}

		public void ShowSmartBanner(String id)
		{
           
		}
        
		public void HideSmartBanner(bool destroy)
		{

		}
		#endregion
	}
}

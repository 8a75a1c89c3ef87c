// Stand-in for the AdMob plug-in's Admob service: no real ads; a load answers "loaded" on the next
// frame, a show of a loaded ad answers opened then closed, a show with none loaded answers failed.
using System.Collections;
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        private static Admob _instance;

        public static Admob Instance()
        {
            return _instance ?? (_instance = new Admob());
        }

        public event AdmobEventHandler interstitialEventHandler;

        private string _interstitialId;
        private bool _loaded;
        private AdmobRunner _runner;

        public void initAdmob(string bannerId, string interstitialId)
        {
            _interstitialId = interstitialId;
        }

        public void loadInterstitial()
        {
            Runner().StartCoroutine(Load());
        }

        public void showInterstitial()
        {
            Runner().StartCoroutine(Show(_loaded));
            _loaded = false;
        }

        private IEnumerator Load()
        {
            yield return null;
            _loaded = true;
            Raise(AdmobEvent.onAdLoaded);
        }

        private IEnumerator Show(bool loaded)
        {
            yield return null;
            if (!loaded)
            {
                Raise(AdmobEvent.onAdFailedToLoad);
                yield break;
            }
            Raise(AdmobEvent.onAdOpened);
            yield return null;
            Raise(AdmobEvent.onAdClosed);
        }

        private void Raise(string eventName)
        {
            if (interstitialEventHandler != null)
                interstitialEventHandler(eventName, _interstitialId);
        }

        /// <summary>The hidden object whose coroutines answer on later frames; made again if the engine destroyed it.</summary>
        private AdmobRunner Runner()
        {
            if (_runner == null)
            {
                GameObject go = new GameObject("AdmobRunner");
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<AdmobRunner>();
            }
            return _runner;
        }
    }

    internal class AdmobRunner : MonoBehaviour
    {
    }
}

/*
 * Wraps Google Mobile Ads for interstitial, banner and rewarded video ads. Start keeps the object
 * across scene loads, takes the Android unit IDs, initializes the SDK and requests each format. An
 * interstitial is destroyed and requested anew after it closes or fails to load. The shared
 * rewarded ad reloads after a close or a reward, and retries failed loads with a growing delay.
 * Callers attach a reward callback through showReward; it runs once with the result and is then
 * cleared, so each show needs a fresh subscription.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Platform
{
   public class AdmobMgr : MonoBehaviour
	{
		public static AdmobMgr Inst= null;
        [TooltipAttribute("Search for \"AdRequest.Builder\" in device logs to find device ID")]
		public List<string> testDevices;

		public string appidIOS = "";
		public string bannerAdUnitIOS = "";
		public string interstitialAdUnitIOS = "";
		public string rewardAdUnitIOS = "";

		public string appidAndroid = "";
		public string bannerAdUnitAndroid = "";
		public string interstitialAdUnitAndroid = "";
		public string rewardAdUnitAndroid = "";

		public string appidEditor = "unused";
		public string bannerAdUnitEditor = "unused";
		public string interstitialAdUnitEditor = "unused";
		public string rewardAdUnitEditor = "unused";

		private string _currentBannerAdUnitID = "";
		private string _currentInterstitialAdUnitID = "";
		private string _currentRewardAdUnitID = "";
		private InterstitialAd _interstitialAd = null;
		private RewardBasedVideoAd _rewardAd = null;
		private BannerView _bannerAd = null;

		public bool bannedEnabled = true;

		/// <summary>
		/// RewardBasedVideoAd.Instance is one shared object, so this flag keeps the handlers from
		/// being added again on every prepareRewardVideo, which would make each event fire several
		/// times.
		/// </summary>
		private bool _rewardAdEventListening = false;

		// reward ad reload policy
		private bool _rewardAdLoadStarted = false;
		/// <summary>
		/// Counts failed reward loads in a row and resets only when a load succeeds;
		/// _rewardAdLoadStarted above stays true from a load request until it succeeds or fails.
		/// </summary>
		private int _rewardAdReloadAttempts = 0;
		public int rewardReloadMaxAttempts = 10;
		public float rewardReloadDelayIncrement = 5.0f;

		/// <summary>
		/// Fired with (true, amount, type) when a reward is earned, or (false, 0, empty) when the
		/// ad closes first; whichever event comes first clears it.
		/// </summary>
		public event RewardVideoEvent rewardVideoEnded;
		public event RewardVideoEvent feverRewardVideoEnded;

		public delegate void RewardVideoEvent(bool _succeed, float _rewardAmount, string _rewardType);

		// Use this for initialization
		void Start()
		{
			Inst = this;
			DontDestroyOnLoad(gameObject);

            _currentInterstitialAdUnitID = interstitialAdUnitAndroid;
            _currentBannerAdUnitID = bannerAdUnitAndroid;
            _currentRewardAdUnitID = rewardAdUnitAndroid;

            MobileAds.Initialize (appidAndroid);


            initialize();
		}

		public void initialize()
		{
			prepareInterstitial();
			prepareRewardVideo();

			// The banner is requested only when bannedEnabled is set; the interstitial and reward
			// ads are always attempted.
			if(bannedEnabled)
				prepareBanner();
		}

		#region interstitial
		public void prepareInterstitial()
		{
			// A null or empty unit ID skips the request entirely, leaving _interstitialAd null so
			// showInterstitialAd returns false.
			if (_currentInterstitialAdUnitID != null && _currentInterstitialAdUnitID.Length > 0) {
				Debug.Log("Preparing interstitial ad... ");

				_interstitialAd = new InterstitialAd(_currentInterstitialAdUnitID);
			
				_interstitialAd.OnAdLoaded += onInterstitialAdLoaded;
				_interstitialAd.OnAdFailedToLoad += onInterstitialAdLoadFailed;

				AdRequest request = new AdRequest.Builder().Build();

                registerTestDevices(request);

				_interstitialAd.LoadAd(request);

				Debug.Log("Interstitial ad load requested");

			}
		}

		//baner
		public void prepareBanner(){

			Debug.Log ("prepareBanner");

			if (_currentBannerAdUnitID != null && _currentBannerAdUnitID.Length > 0) {
				Debug.Log("Preparing banner ad... ");

				_bannerAd = new BannerView(
					_currentBannerAdUnitID ,
					AdSize.Banner,
					AdPosition.Bottom
				);

				AdRequest request = new AdRequest.Builder().Build();

				registerTestDevices(request);

				_bannerAd.LoadAd(request);

				Debug.Log("banner ad load requested");

			}
		}
		#endregion interstitial

		#region rewardVideo
		public void prepareRewardVideo()
		{
			if (_currentRewardAdUnitID != null && _currentRewardAdUnitID.Length > 0) {
				Debug.Log("Preparing reward ad... ");

				_rewardAd = RewardBasedVideoAd.Instance;

				if (!_rewardAdEventListening) {
					_rewardAd.OnAdLoaded += onRewardAdLoaded;
					_rewardAd.OnAdFailedToLoad += onRewardAdLoadFailed;
					_rewardAd.OnAdStarted += onRewardAdStarted;
					_rewardAd.OnAdClosed += onRewardAdEnded;
					_rewardAd.OnAdRewarded += onRewardAdRewarded;


					_rewardAdEventListening = true;
				}

				AdRequest request = new AdRequest.Builder().Build();

				registerTestDevices(request);

				_rewardAd.LoadAd(request, _currentRewardAdUnitID);

				// Marks a load as in flight, so showRewardAd sends no further request until
				// onRewardAdLoaded or onRewardAdLoadFailed clears the flag.
				_rewardAdLoadStarted = true;

				Debug.Log("Reward ad load requested");
			}
		}

		private void registerTestDevices(AdRequest _req)
		{
			_req.TestDevices.Add("SIMULATOR");

			if (testDevices != null)
			{
				foreach (var deviceId in testDevices)
				{
					_req.TestDevices.Add(deviceId);
				}
			}
		}


        int type;
        public void ShowRewardedVideoAd(int _type)
        {
            Debug.Log("ShowRewardedVideoAd");
            // Remembered for onRewardAdRewarded, which uses it to pick the popup to notify: 0
            // selects PopupOutofMoves, anything else PopupGetItem.
            type = _type;
            // Only an ad that is shown counts toward the ADS achievement.
            if (showRewardAd())
                ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(BO.Global.DEFINE.ACHIEVEMENT.ADS, 1);

        }

        #endregion rewardVideo
        // Media Manager class methods
        #region media api



		public bool showInterstitialAd()
		{
			Debug.Log("Want to show an interstitial ad here");

			if (_interstitialAd != null && _interstitialAd.IsLoaded()) {
				
				// The close handler is attached for each show and removed in
				// destroyInterstitialAd, which the close handler itself calls before requesting a
				// new ad.
				_interstitialAd.OnAdClosed += onInterstitialAdEnded;
				
				Debug.Log("Interstitial ad is about to shown");
				_interstitialAd.Show();
				return true;
			}
			else
			{
				Debug.Log("Interstitial ad is not ready");
				return false;
			}
		}


		public bool showRewardAd()
		{
			Debug.Log("Want to show an reward ad here");

			if (_rewardAd != null && _rewardAd.IsLoaded()) {
				
				Debug.Log("reward ad is about to shown");
				_rewardAd.Show();
				return true;
			}
			else
			{
				Debug.Log("reward ad is not ready");

				// A failed show triggers a load only if none is pending, so repeated taps while
				// loading do not stack requests; the caller still gets false now.
				if (!_rewardAdLoadStarted) {
					prepareRewardVideo ();
				}

				return false;
			}
		}

		public bool canShowRewardAd()
		{
			if (_rewardAd != null && _rewardAd.IsLoaded ()) {
				return true;
			}
			else {
				return false;
			}
		}

		#endregion media api

		#region interstitial_events
		private void onInterstitialAdEnded(object _sender, EventArgs _args)
		{
			Debug.Log("An interstitial ad is ended");

			destroyInterstitialAd();
			prepareInterstitial();

		}

		private void onInterstitialAdLoaded(object _sender, EventArgs _args)
		{
			Debug.Log("An interstitial ad is loaded");

		}

		private void onInterstitialAdLoadFailed(object _sender, AdFailedToLoadEventArgs _args)
		{
			Debug.Log("An interstitial ad is failed to load");
			Debug.Log(_args.Message);

			destroyInterstitialAd();
			prepareInterstitial();
		}

		/// <summary>
		/// Unhooks the close and failure handlers before Destroy, so the discarded object no longer
		/// calls into this manager.
		/// </summary>
		private void destroyInterstitialAd()
		{
			_interstitialAd.OnAdClosed -= onInterstitialAdEnded;
			_interstitialAd.OnAdFailedToLoad -= onInterstitialAdLoadFailed;
			_interstitialAd.Destroy();

			Debug.Log("Interstitial ad is destroyed");
		}
		#endregion interstitial_events

		#region reward_events

		private void onRewardAdLoaded(object _sender, EventArgs _args)
		{		
			// A success ends the in-flight state and resets the backoff, so a later failure waits
			// the shortest delay again.
			_rewardAdLoadStarted = false;
			_rewardAdReloadAttempts = 0;
			Debug.Log("A reward ad is loaded");
		}

		private void onRewardAdStarted(object _sender, EventArgs _args)
		{
			Debug.Log("A reward ad is started");
		}

		private void onRewardAdEnded(object _sender, EventArgs _args)
		{
			Debug.Log("An reward ad is ended");

			// Closing without a reward first reports failure to the caller; if onRewardAdRewarded
			// already ran, the callback is null and nothing is sent.
			if (rewardVideoEnded != null) {
				rewardVideoEnded (false, 0.0f, string.Empty );
				rewardVideoEnded = null;
			}
			
			prepareRewardVideo();

		}

		private void onRewardAdLoadFailed(object _sender, AdFailedToLoadEventArgs _args)
		{
			_rewardAdLoadStarted = false;

			Debug.Log("An reward ad is failed to load");
			Debug.Log(_args.Message);

			StartCoroutine("reloadRewardAd");
		}

		private void onRewardAdRewarded(object _sender, Reward _args)
		{
			Debug.Log("An reward ad is rewarded 0");
            if (rewardVideoEnded == null)
            {
                Debug.Log("An reward ad is rewarded NULL ");
            }
            if ( rewardVideoEnded != null )
			{
                Debug.Log("An reward ad is rewarded 1 type : " + type);
                rewardVideoEnded(true, (float)_args.Amount, _args.Type);
				rewardVideoEnded = null;
                Debug.Log("An reward ad is rewarded 2");
            }
				
            // Runs even when no callback was attached, using the type from the last
            // ShowRewardedVideoAd call; it finds a GameObject named Popup and the matching popup
            // component beneath it.
            if (type == 0)
            {
                GameObject.Find("Popup").GetComponentInChildren<Common.Popup.PopupOutofMoves>().RetryForReward();
            }
            else
            {
                GameObject.Find("Popup").GetComponentInChildren<Common.Popup.PopupGetItem>().RetryForReward();

            }

            prepareRewardVideo();
			
		}

		/// <summary>
		/// Linear backoff: attempt n waits n * rewardReloadDelayIncrement real seconds, unaffected
		/// by timeScale. With the defaults of 5 and 10, the first failure retries after 5 s and the
		/// tenth after 50 s. The eleventh waits 55 s and then stops, until something else calls
		/// prepareRewardVideo.
		/// </summary>
		private IEnumerator reloadRewardAd()
		{
			++_rewardAdReloadAttempts;
			yield return new WaitForSecondsRealtime(_rewardAdReloadAttempts * rewardReloadDelayIncrement);

			if (_rewardAdReloadAttempts <= rewardReloadMaxAttempts) {
				prepareRewardVideo();
			}
		}
		#endregion reward_events

		// media manager static methods
		#region static_methods

		public static bool showInterstitial()
		{
			if(Inst != null )
				return Inst.showInterstitialAd();
			return false;
		}

		/// <summary>
		/// The callback is attached before showing; if the ad is not ready it stays subscribed, only
		/// once however often it is asked, and fires on the next close or reward.
		/// </summary>
		public static bool showReward(RewardVideoEvent _callback)
		{
			if (Inst != null) {
				Inst.rewardVideoEnded -= _callback;
				Inst.rewardVideoEnded += _callback;
				return Inst.showRewardAd ();
			}
			return false;
		}

		public static bool canShowReward()
		{
			if (Inst != null)
			{
				return Inst.canShowRewardAd();
			}
			return false;
		}

		#endregion static_methods
		
	}
}

// Stand-in for Google Mobile Ads' GoogleMobileAds.Api: ads load at once and "show" at once; nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static void Initialize (string _appId) { }
	}

	public class AdRequest
	{
		public List<string> TestDevices = new List<string> ();

		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	static class AdEvents
	{
		// Handlers of objects the engine has destroyed (e.g. by a reset) are skipped.
		internal static void Raise<T> (EventHandler<T> _handler, object _sender, T _args)
		{
			if (_handler == null)
				return;
			foreach (EventHandler<T> h in _handler.GetInvocationList ()) {
				if (!(h.Target is UnityEngine.Object && (UnityEngine.Object)h.Target == null))
					h (_sender, _args);
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		public BannerView (string _adUnitId, AdSize _size, AdPosition _position) { }

		public void LoadAd (AdRequest _request) { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }	// loads never fail here
		public event EventHandler<EventArgs> OnAdClosed;
		bool _bLoaded;

		public InterstitialAd (string _adUnitId) { }

		public void LoadAd (AdRequest _request)
		{
			_bLoaded = true;
			AdEvents.Raise (OnAdLoaded, this, EventArgs.Empty);
		}

		public bool IsLoaded ()
		{
			return _bLoaded;
		}

		// The ad is closed as soon as it is shown.
		public void Show ()
		{
			_bLoaded = false;
			AdEvents.Raise (OnAdClosed, this, EventArgs.Empty);
		}

		public void Destroy ()
		{
			_bLoaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd _inst = new RewardBasedVideoAd ();
		public static RewardBasedVideoAd Instance { get { return _inst; } }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }	// loads never fail here
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;
		bool _bLoaded;

		public void LoadAd (AdRequest _request, string _adUnitId)
		{
			_bLoaded = true;
			AdEvents.Raise (OnAdLoaded, this, EventArgs.Empty);
		}

		public bool IsLoaded ()
		{
			return _bLoaded;
		}

		// The ad starts, rewards the watcher and closes, all at once.
		public void Show ()
		{
			_bLoaded = false;
			AdEvents.Raise (OnAdStarted, this, EventArgs.Empty);
			AdEvents.Raise (OnAdRewarded, this, new Reward { Type = "reward", Amount = 1 });
			AdEvents.Raise (OnAdClosed, this, EventArgs.Empty);
		}
	}
}

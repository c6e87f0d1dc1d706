// Stand-in for the mobile ads SDK (a service, not rebuilt): each call prints what it would show.
// Nothing is shown while "RemoveAds" is 1; a rewarded video is watched to its end at once and calls
// back the code's own handler.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace GleyMobileAds
{
	public enum SupportedAdvertisers { Admob, AppLovin, Chartboost, Facebook, Heyzap, Unity }
}

public enum BannerPosition { TOP, BOTTOM }

public enum BannerType { Banner, SmartBanner }

public class Advertisements
{
	static readonly Advertisements instance = new Advertisements ();

	public static Advertisements Instance { get { return instance; } }

	static void show (string what)
	{
		bool removed = PlayerPrefs.GetInt ("RemoveAds") == 1;
		Console.WriteLine ("ads: " + what + (removed ? " not shown (ads removed)" : ""));
	}

	public void ShowBanner (BannerPosition position, BannerType type) { show ("banner " + type + " at " + position); }

	public void HideBanner () { Console.WriteLine ("ads: banner hidden"); }

	public void ShowInterstitial (UnityAction interstitialClosed = null)
	{
		show ("interstitial");
		interstitialClosed?.Invoke ();
	}

	public void ShowInterstitial (GleyMobileAds.SupportedAdvertisers advertiser, UnityAction interstitialClosed = null)
	{
		show ("interstitial from " + advertiser);
		interstitialClosed?.Invoke ();
	}

	public void ShowRewardedVideo (UnityAction completeMethod)
	{
		Console.WriteLine ("ads: rewarded video watched to its end");
		completeMethod ();
	}
}

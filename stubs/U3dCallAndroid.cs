// Stand-in for U3dCallAndroid, the bridge to the phone's ads, sharing, rating and billing. There
// is no phone: each call prints one line saying what the phone would do. It answers unpaid, and
// nothing here grants coins.
using System;

public static class U3dCallAndroid
{
	/// <summary>This build is the free one: ads and the free-coins wall instead of the pay page.</summary>
	public static bool bFreeVersion = true;

	static void Phone(string what) { Console.WriteLine("[phone] " + what); }

	public static void ShareOther() { Phone("share the game"); }
	public static void rateGame() { Phone("ask for a rating"); }
	public static void OpenExitDialog() { Phone("ask whether to exit"); }
	public static void DownloadProGame() { Phone("open the pro game's store page"); }
	public static void ShowAdMobInterstitial() { Phone("show an AdMob interstitial ad"); }
	public static void ShowMetaps() { Phone("show a Metaps ad"); }
	public static void showChartboostAds() { Phone("show a Chartboost ad"); }
	public static void ShowStartApp() { Phone("show a StartApp ad"); }
	public static void showAllAds() { Phone("show an ad"); }
	public static void showTapjoy() { Phone("open the Tapjoy free-coins offers"); }
	public static void OpenPay() { Phone("open the coin purchase page: not paid"); }
	public static void OpenIabList() { Phone("open the in-app billing list: not paid"); }
	public static void OpenWanpuList() { Phone("open the Wanpu offers list"); }

	/// <summary>Whether payment is available: there is no billing here.</summary>
	public static bool OpenPay2() { Phone("check for payment: none"); return false; }
}

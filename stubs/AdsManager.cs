// Stand-in for the ads manager and its ad services: nothing is fetched, shown or paid; each call
// prints one line saying which ad would show.
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void InitiateAds() { Console.WriteLine("[ads] ads set up"); }

	public void ShowBannerAd() { Console.WriteLine("[ads] banner ad"); }

	public void ShowAdmobInterstitial() { Console.WriteLine("[ads] AdMob interstitial ad"); }

	public void ShowHZInterstitial() { Console.WriteLine("[ads] HZ interstitial ad"); }
}

// Stand-in for the Adunion4Unity ad service: no ads are fetched or shown. Every preload, show and
// close prints one line, and the banner's state is kept for the host's screen.
using System;

public class Adunion4Unity
{
	static Adunion4Unity instance;
	public bool bannerShown;

	public static Adunion4Unity Instance { get { return instance ?? (instance = new Adunion4Unity()); } }

	public void preloadBannerAd() { Console.WriteLine("ad: preload banner"); }
	public void preloadInterstitialAd() { Console.WriteLine("ad: preload interstitial"); }
	public void showInterstitialAd(string place) { Console.WriteLine("ad: interstitial " + place); }

	public void showBannerAd(int position)
	{
		bannerShown = true;
		Console.WriteLine("ad: banner " + position);
	}

	public void closeBannerAd()
	{
		bannerShown = false;
		Console.WriteLine("ad: close banner");
	}
}

// Stand-in for the ad banner manager, an ad service: a plain local version that prints when the banner shows or hides.
using System;

static public class BannerAdsManager
{
	static public bool IsBannerShown;

	static public void InitBannerSystem()
	{
	}

	static public void ShowBanner(bool iShow, bool iFullScreen)
	{
		bool lChanged = iShow != IsBannerShown;
		IsBannerShown = iShow;
		if (lChanged)
			Console.WriteLine((iShow ? "banner on" : "banner off") + (iFullScreen ? " full screen" : ""));
	}
}

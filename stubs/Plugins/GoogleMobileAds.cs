// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api; not the plug-in's code): an
// interstitial loads at once (AdLoaded is raised inside LoadAd) and Show prints "Interstitial shown".
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		private bool loaded;

		public event EventHandler<EventArgs> AdLoaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Console.WriteLine("Interstitial shown");
		}
	}
}

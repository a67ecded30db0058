/*
 * Wraps an AdMob interstitial and AdColony video and rewarded-video zones behind one shared
 * instance. The constructor registers the load and AdColony callbacks and configures AdColony with
 * three zone ids, which the Show helpers reuse. Rewarded results feed stars into
 * GameBussinesManager.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobManager
{

		/// <summary>
		/// Static, so every instance shares the one interstitial the latest constructor created.
		/// </summary>
		private static InterstitialAd interstitial;
		public static AdMobManager instance;

		public AdMobManager ()
		{
				instance = this;
				interstitial = new InterstitialAd ("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
				interstitial.AdLoaded += HandleInterstitialLoaded;
				AdColony.OnVideoFinished = OnVideoFinished;
				AdColony.OnV4VCResult = OnV4VCResult;
				AdColony.Configure ("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_QUESTION_ZONE_ID", "YOUR_ADCOLONY_LEVEL_ZONE_ID", "YOUR_ADCOLONY_STARS_ZONE_ID" });

		}

		/// <summary>
		/// The constructor assigns instance, so only the first call while it is null builds a new
		/// manager.
		/// </summary>
		public static AdMobManager GetInstance ()
		{
				if (instance == null) {
						return new AdMobManager ();
				} else {
						return instance;
				}
		}

		AdRequest createAdRequest ()
		{ 
				return new AdRequest.Builder ().Build ();
		}

		/// <summary>
		/// Only requests a load; HandleInterstitialLoaded shows the ad once the AdLoaded event
		/// fires.
		/// </summary>
		public void ShowInterstitial ()
		{
				interstitial.LoadAd (createAdRequest ());
		}

		private void HandleInterstitialLoaded (object sender, EventArgs args)
		{
				if (interstitial.IsLoaded ())
						interstitial.Show ();		
		}


		private void OnVideoFinished (bool ad_was_shown)
		{
		}

		public void  PlayAVideo (string zoneID)
		{
				if (AdColony.IsVideoAvailable (zoneID)) {
						AdColony.ShowVideoAd (zoneID);
				}
		}
		public void  ShowVideoInQuestion ()
		{
			PlayAVideo ("YOUR_ADCOLONY_QUESTION_ZONE_ID");
		}
		public void  ShowStarsForVideo ()
		{
			PlayV4VCAd ("YOUR_ADCOLONY_STARS_ZONE_ID", false, true);
		}
		public void  ShowVidoeBetweenLVL ()
		{
			PlayAVideo ("YOUR_ADCOLONY_LEVEL_ZONE_ID");
		}
		/// <summary>
		/// Does nothing when no rewarded video is available; prePopup picks OfferV4VC over
		/// ShowV4VC.
		/// </summary>
		public void PlayV4VCAd (string zoneID, bool prePopup, bool postPopup)
		{
				if (AdColony.IsV4VCAvailable (zoneID)) {
						if (prePopup)
								AdColony.OfferV4VC (postPopup, zoneID);
						else
								AdColony.ShowV4VC (postPopup, zoneID);
				}
		}
		
		/// <summary>
		/// Stars are added by the rewarded amount only when AdColony reports success.
		/// </summary>
		private void OnV4VCResult (bool success, string name, int amount)
		{
				if (success) {
						GameBussinesManager.Instance ().IncreaseStars (amount);
				}
		}
}

// Stand-in for the AdColony plug-in (AdColony, ADCVideoZoneType; not the plug-in's code): videos
// exist only in the zones given to Configure; showing one prints a line and reports it finished.
// What a V4VC zone pays is the ad network's setting: the host sets it with SetZoneReward.
using System;
using System.Collections.Generic;

public enum ADCVideoZoneType
{
}

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;

	private static readonly HashSet<string> zones = new HashSet<string>();
	private static readonly Dictionary<string, KeyValuePair<string, int>> rewards = new Dictionary<string, KeyValuePair<string, int>>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones.Clear();
		zones.UnionWith(zoneIds);
	}

	// Host entry: what the zone pays in OnV4VCResult (currency name and amount).
	public static void SetZoneReward(string zoneId, string currency, int amount)
	{
		rewards[zoneId] = new KeyValuePair<string, int>(currency, amount);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId);
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return zones.Contains(zoneId);
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (!zones.Contains(zoneId))
		{
			return false;
		}
		Console.WriteLine("AdColony video shown: " + zoneId);
		if (OnVideoFinished != null)
		{
			OnVideoFinished(true);
		}
		return true;
	}

	public static bool ShowV4VC(bool postPopup, string zoneId)
	{
		if (!zones.Contains(zoneId))
		{
			return false;
		}
		Console.WriteLine("AdColony V4VC video shown: " + zoneId);
		if (OnVideoFinished != null)
		{
			OnVideoFinished(true);
		}
		KeyValuePair<string, int> reward;
		rewards.TryGetValue(zoneId, out reward);
		if (OnV4VCResult != null)
		{
			OnV4VCResult(true, reward.Key ?? "", reward.Value);
		}
		return true;
	}

	public static void OfferV4VC(bool postPopup, string zoneId)
	{
		ShowV4VC(postPopup, zoneId);
	}
}

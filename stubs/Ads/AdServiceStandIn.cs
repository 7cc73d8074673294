// Stand-in for the ads service (Unity Ads): an ad is always ready, "plays" at once and is reported
// watched to the end.
using System;
using UnityEngine;

/// <summary>
/// Shows rewarded and interstitial ads; the result callback is called at once.
/// </summary>
public static class AdServiceStandIn
{
	public static bool		IsReady(bool bRewarded)
	{
		return (true);
	}


	/// <summary>
	/// Plays an ad and reports it watched (true).
	/// </summary>
	public static void		Show(bool bRewarded, Action<bool> onFinished)
	{
		Debug.Log("Ad stand-in: " + (bRewarded ? "rewarded" : "interstitial") + " ad watched");
		if (onFinished != null)
		{
			onFinished(true);
		}
	}
}

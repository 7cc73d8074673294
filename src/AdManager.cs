using UnityEngine;

/// <summary>
/// Shows ads through the ads service. Interstitials keep GlobalDefines.ADS_MINIMUM_INTERVAL seconds
/// between them and are off while DEBUG_DISABLE_ADS is set; rewarded ads are the player's choice.
/// Every callback may be null.
/// </summary>
public static class AdManager
{
	public delegate void AdFinishedCallback(bool bSuccess);

	private static bool			m_bInterstitialShown = false;
	private static float		m_LastInterstitialTime = 0.0f;


	public static bool			IsRewardedAdReady()
	{
		return (AdServiceStandIn.IsReady(true));
	}


	public static void			ShowRewardedAd(AdFinishedCallback callback)
	{
		if (IsRewardedAdReady())
		{
			AdServiceStandIn.Show(true, bWatched => SendResult(callback, bWatched));
		}
		else
		{
			SendResult(callback, false);
		}
	}


	public static void			ShowAd(AdFinishedCallback callback)
	{
		float now = Time.realtimeSinceStartup;
		bool bTooSoon = m_bInterstitialShown && (now - m_LastInterstitialTime) < GlobalDefines.ADS_MINIMUM_INTERVAL;

		if (GlobalDefines.DEBUG_DISABLE_ADS || bTooSoon || !AdServiceStandIn.IsReady(false))
		{
			SendResult(callback, false);
			return;
		}

		m_bInterstitialShown = true;
		m_LastInterstitialTime = now;
		AdServiceStandIn.Show(false, bWatched => SendResult(callback, bWatched));
	}


	private static void			SendResult(AdFinishedCallback callback, bool bSuccess)
	{
		if (callback != null)
		{
			callback(bSuccess);
		}
	}
}

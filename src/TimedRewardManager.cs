using UnityEngine;

/// <summary>
/// The scout drone: sent out for a random time, it comes back with a reward drawn by weight. Its
/// state lives in the save, so it survives a restart and a cloud download.
/// </summary>
public static class TimedRewardManager
{
	////
	//// External API
	////

	/// <summary>
	/// Sends the drone out, unless it is already out or back with an unclaimed reward: a duration
	/// between TIMED_REWARD_DURATION_MIN_DAYS and _MAX_DAYS, a reward type drawn by
	/// TIMED_REWARD_WEIGHT, and a notification for when it comes back.
	/// </summary>
	public static void ActivateScoutingDroneReward()
	{
		if (IsRewardActive()) return;

		float days = UnityEngine.Random.Range(GlobalDefines.TIMED_REWARD_DURATION_MIN_DAYS, GlobalDefines.TIMED_REWARD_DURATION_MAX_DAYS);
		long durationTicks = (long)(days * Utils.SystemGetTimeTicksForOneDay());

		PersistentData data = PersistentDataManager.GetData();
		data.TimedRewardSetActive(true);
		data.TimedRewardSetStartTicks(Utils.SystemGetTimeStampTicks());
		data.TimedRewardSetDurationTicks(durationTicks);
		data.TimedRewardSetType(DrawRewardType());
		PersistentDataManager.Save();

		NotificationManager.SendTimedRewardNotification((int)Utils.SystemGetTimeTicksToSeconds(durationTicks));
	}

	/// <summary>
	/// True while the drone is out or back with an unclaimed reward.
	/// </summary>
	public static bool IsRewardActive()
	{
		return PersistentDataManager.GetData().TimedRewardIsActive();
	}

	public static bool IsRewardReadyToClaim()
	{
		return IsRewardActive() && GetHoursRemaining() <= 0f;
	}

	/// <summary>
	/// Hours until the drone is back; 0 once it is back or when it is not out.
	/// </summary>
	public static float GetHoursRemaining()
	{
		if (!IsRewardActive())
		{
			return 0f;
		}

		long remainingTicks = GetEndTicks() - Utils.SystemGetTimeStampTicks();
		if (remainingTicks <= 0)
		{
			return 0f;
		}
		return Utils.SystemGetTimeHoursFromTicks(remainingTicks);
	}

	public static TimedRewardType GetTimedRewardType()
	{
		return PersistentDataManager.GetData().TimedRewardGetType();
	}

	/// <summary>
	/// Ends the drone's run once its reward is ready. The caller adds the reward first; this saves.
	/// </summary>
	public static void ClaimTimedReward()
	{
		if (IsRewardReadyToClaim())
		{
			PersistentData data = PersistentDataManager.GetData();
			data.TimedRewardSetActive(false);
			PersistentDataManager.Save();
		}
	}

	/// <summary>
	/// Called after the save was replaced (cloud download): the drone's notification follows the
	/// new save's drone.
	/// </summary>
	public static void ReInit()
	{
		PersistentData data = PersistentDataManager.GetData();

		if (IsRewardActive() && !IsRewardReadyToClaim())
		{
			long remainingTicks = GetEndTicks() - Utils.SystemGetTimeStampTicks();
			NotificationManager.SendTimedRewardNotification((int)Utils.SystemGetTimeTicksToSeconds(remainingTicks));
		}
		else
		{
			NotificationManager.CancelPendingNotification(data.TimedRewardGetNotificationID());
			data.TimedRewardClearNotificationID();
			PersistentDataManager.Save();
		}
	}

	////
	//// Helpers
	////

	private static long GetEndTicks()
	{
		PersistentData data = PersistentDataManager.GetData();
		return data.TimedRewardGetStartTicks() + data.TimedRewardGetDurationTicks();
	}

	/// <summary>
	/// Weighted draw: each type's chance is its TIMED_REWARD_WEIGHT over the sum of weights.
	/// </summary>
	private static TimedRewardType DrawRewardType()
	{
		int[] weights = GlobalDefines.TIMED_REWARD_WEIGHT;

		int total = 0;
		for (int i = 0; i < weights.Length; ++i)
		{
			total += weights[i];
		}

		int pick = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < weights.Length; ++i)
		{
			if (pick < weights[i])
			{
				return (TimedRewardType)i;
			}
			pick -= weights[i];
		}

		return (TimedRewardType)0;
	}
}

/*
 * Connects once to the game service manager singleton and wraps its sign-in state, player name and
 * achievement calls.
 */
using SA.Common.Pattern;
using UnityEngine;


public static class SocialManager
{
	private static bool					m_bInitDone = false;


	public static void					Init()
	{
		if (!m_bInitDone)
		{
			Debug.Log("Starting Social Manager");
			Singleton<UM_GameServiceManager>.Instance.Connect();
			m_bInitDone = true;
		}
	}


	public static bool					IsSignedIn()
	{
		// Only the exact CONNECTED state counts as signed in; any other state, including one still
		// in progress, does not.
		return (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED);
	}


	public static string				GetPlayerName()
	{
		// Returns an empty string unless the player is signed in and Player is non-null.
		if (IsSignedIn() && (Singleton<UM_GameServiceManager>.Instance.Player != null))
		{
			return (Singleton<UM_GameServiceManager>.Instance.Player.Name);
		}
		else
		{
			return (string.Empty);
		}
	}


	public static void					ShowAchievementDashboard()
	{
		Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
	}


	// client service based achievements
	public static void					UnlockAchievement(string achievementName, float percent = 100.0f)
	{
		Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(achievementName);
	}


	public static void					UnlockAchievementCampaignLevelComplete(int campaign, int level)
	{
		// Builds ids such as "Campaign2Level5" or "EndlessLevel3", which must match the
		// achievement ids set up in the game service.
		string				achievementName = "Campaign" + campaign.ToString() + "Level" + level.ToString();
		UnlockAchievement(achievementName, 100.0f);
	}


	public static void					UnlockAchievementEndlessLevelComplete(int level)
	{
		string				achievementName = "EndlessLevel" + level.ToString();
		UnlockAchievement(achievementName, 100.0f);
	}


	public static void					ResetAllAchievements()
	{
		Singleton<UM_GameServiceManager>.Instance.ResetAchievements();	
	}


	public static void					RequestSocialNetworkBackendAuthentication()
	{
	}
}

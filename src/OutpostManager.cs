using UnityEngine;

/// <summary>
/// The level's friendly outposts, found as the FriendlyOutpostController components in the scene.
/// </summary>
public static class OutpostManager
{
	public static int GetNumOutposts()
	{
		return Object.FindObjectsOfType<FriendlyOutpostController>().Length;
	}

	/// <summary>
	/// At victory every outpost warps out with the station.
	/// </summary>
	public static void ActivateOutpostsEndOfLevelWarp()
	{
		foreach (FriendlyOutpostController outpost in Object.FindObjectsOfType<FriendlyOutpostController>())
		{
			outpost.ActivateEndOfLevelWarp();
		}
	}
}

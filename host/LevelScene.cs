// The Level scene (and Online1, the Level scene in Online mode), built the way the scene file holds it.
using UnityEngine;

public static class LevelScene
{
	public static void Build()
	{
	}

	public static void BuildOnline()
	{
	}
}

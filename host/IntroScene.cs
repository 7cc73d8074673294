// The Intro scene, built the way the scene file holds it.
using UnityEngine;

public static class IntroScene
{
	public static void Build()
	{
	}
}

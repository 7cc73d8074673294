// The scenes' registry: the host registers each scene's builder with the engine stand-in, which
// builds the scene when the game loads it by name.
using UnityEngine;

public static class Scenes
{
	public static void RegisterAll()
	{
		EngineHost.RegisterScene(GlobalDefines.FRONTEND_SCENE_NAME, FrontendScene.Build);
		EngineHost.RegisterScene(GlobalDefines.LEVEL_SCENE_NAME, LevelScene.Build);
		EngineHost.RegisterScene(GlobalDefines.INTRO_SCENE_NAME, IntroScene.Build);
		EngineHost.RegisterScene("Online1", LevelScene.BuildOnline);
	}
}

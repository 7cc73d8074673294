// The Intro scene, built the way the scene file holds it: the global managers, a camera, the
// intro's controller, its canvas with the story text and the skip button, and the loading screen.
using UnityEngine;
using UnityEngine.UI;

public static class IntroScene
{
	public static void Build()
	{
		// The global managers prefab every scene carries, so the scene also plays on its own; a
		// copy that finds them already kept from an earlier scene removes itself.
		FrontendScene.BuildGlobalManagers();

		GameObject camera = SceneKit.Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();

		IntroController intro = SceneKit.Obj("IntroController").AddComponent<IntroController>();
		SceneKit.Sound("IntroMusic", intro.transform).playOnAwake = true;

		GameObject canvas = SceneKit.Canvas("IntroCanvas");
		SceneKit.Image("IntroArt", canvas.transform, "intro_story");
		LevelPrefabs.Label("Title", canvas.transform, "Btn_Intro");
		SceneKit.Button("SkipButton", canvas.transform, intro, "SkipPressed", null, "Skip");

		// The loading screen the intro hands over to, as every scene has one.
		GameObject loading = SceneKit.Canvas("LoadingScreen");
		LoadingScreen screen = loading.AddComponent<LoadingScreen>();
		GameObject panel = SceneKit.Image("Panel", loading.transform).gameObject;
		LevelPrefabs.Label("LoadingText", panel.transform, "Title_Loading");
		screen.m_Panel = panel;
		screen.m_ProgressBar = SceneKit.Image("ProgressBar", panel.transform, "ui_loadingBar");

		LevelPrefabs.BuildEventSystem();
	}
}

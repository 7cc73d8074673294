// The Intro scene, built the way the scene file holds it: the global managers, a camera, the
// intro's controller, its canvas with the story text and the skip button, and the loading screen.
using UnityEngine;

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
		SceneKit.Label("Title", canvas.transform, "Btn_Intro");
		SceneKit.Button("SkipButton", canvas.transform, intro, "SkipPressed", null, "Skip");

		// The loading screen the intro hands over to, as every scene has one.
		SceneKit.LoadingScreen(false);

		SceneKit.EventSystem();
	}
}

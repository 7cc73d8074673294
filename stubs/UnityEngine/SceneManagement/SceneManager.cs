// Stand-in for UnityEngine.SceneManagement: scenes are built by the builders the host registered.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	/// <summary>A loaded scene (its name).</summary>
	public struct Scene
	{
		internal string m_Name;

		public string name
		{
			get { return m_Name; }
		}
	}

	/// <summary>
	/// Loads scenes: LoadScene at the end of the frame, LoadSceneAsync in the next frame.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!EngineHost.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			Engine.RequestSceneLoad(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!EngineHost.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.m_SceneName = sceneName;
			op.m_RequestFrame = Time.frameCount;
			Engine.s_AsyncLoads.Add(op);
			return op;
		}

		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.m_Name = Engine.s_ActiveScene;
			return s;
		}
	}
}

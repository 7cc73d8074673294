// Stand-in for the Unity player: the host program drives the engine stand-in through this class
// (scenes built in code, frames, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does for the game: registers and loads scenes, runs frames, hands input over.
	/// </summary>
	public static class EngineHost
	{
		/// <summary>Debug.isDebugBuild follows this (a development build).</summary>
		public static bool Development = false;

		/// <summary>Application.persistentDataPath.</summary>
		public static string PersistentDataPath = DefaultPersistentDataPath();

		/// <summary>Set by Application.Quit(); the host reads it and ends.</summary>
		public static bool QuitRequested = false;

		////
		//// Scenes
		////

		/// <summary>Registers the code that builds the named scene's objects.</summary>
		public static void RegisterScene(string name, Action build)
		{
			Engine.s_SceneBuilders[name] = build;
		}

		/// <summary>True when a builder is registered under that name.</summary>
		public static bool HasScene(string name)
		{
			return name != null && Engine.s_SceneBuilders.ContainsKey(name);
		}

		/// <summary>Loads the scene now: destroys the scene's objects (but DontDestroyOnLoad ones), builds the new one, then Awake/OnEnable.</summary>
		public static void LoadScene(string name)
		{
			Engine.LoadSceneNow(name);
		}

		////
		//// Frames
		////

		/// <summary>Runs one player-loop frame.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			Engine.Frame(dt);
		}

		/// <summary>Runs frames until that much unscaled time has passed.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			int frames = (int)Math.Ceiling(seconds / dt - 0.0001f);
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame(dt);
				if (QuitRequested)
				{
					break;
				}
			}
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and resets Time, Input and Random. Registered scenes stay.</summary>
		public static void ResetAll()
		{
			Engine.ResetAll();
		}

		/// <summary>A GameObject held outside the scene (a prefab asset): no callbacks, not found by Find or FindObjectsOfType.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			Engine.MakePrefab(go);
			return go;
		}

		/// <summary>Same, with those components (typeof(RectTransform) gives it a RectTransform: UI prefabs).</summary>
		public static GameObject CreatePrefab(string name, params Type[] components)
		{
			Type[] types = components ?? new Type[0];
			GameObject go = new GameObject(name);
			Engine.MakePrefab(go);
			foreach (Type t in types)
			{
				go.AddComponent(t);
			}
			return go;
		}

		/// <summary>Name of the scene loaded last.</summary>
		public static string ActiveSceneName
		{
			get { return Engine.s_ActiveScene; }
		}

		/// <summary>Every live GameObject in the scene (active or not), in creation order.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (!go.m_Destroyed)
				{
					result.Add(go);
				}
			}
			return result;
		}

		////
		//// Inspector
		////

		/// <summary>Reads a field (any access level, inherited too) by reflection.</summary>
		public static object GetField(object target, string field)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (fi != null)
				{
					return fi.GetValue(target);
				}
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		////
		//// Input
		////

		/// <summary>Moves the pointer (Input.mousePosition) to a screen point.</summary>
		public static void SetPointer(Vector2 screenPos)
		{
			Input.s_MousePosition = new Vector3(screenPos.x, screenPos.y, 0f);
		}

		/// <summary>Presses or releases a mouse button; GetMouseButtonDown/Up are true during the next frame.</summary>
		public static void SetMouseButton(int button, bool down)
		{
			Input.SetMouseButton(button, down);
		}

		/// <summary>Presses and releases a named input button; GetButtonUp is true during the next frame.</summary>
		public static void PressButton(string name)
		{
			Input.s_PendingButtons.Add(name);
		}

		////
		//// Helpers
		////

		static string DefaultPersistentDataPath()
		{
			string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
			if (!string.IsNullOrEmpty(env))
			{
				return env;
			}
			string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if (string.IsNullOrEmpty(local))
			{
				local = Path.GetTempPath();
			}
			return Path.Combine(local, "SpaceDefence");
		}
	}
}

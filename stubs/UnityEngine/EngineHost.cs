// Stand-in for the Unity player: the host program drives the engine stand-in through this class
// (scenes built in code, frames, input, inspector-style field setting).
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

		/// <summary>Sets a field (private, protected or inherited too) by reflection, as the inspector would.</summary>
		public static void SetField(object target, string field, object value)
		{
			FieldInfo fi = FindField(target.GetType(), field);
			if (fi == null)
			{
				throw new MissingFieldException(target.GetType().Name, field);
			}
			fi.SetValue(target, ConvertValue(value, fi.FieldType));
		}

		/// <summary>Reads a field (any access level) by reflection.</summary>
		public static object GetField(object target, string field)
		{
			FieldInfo fi = FindField(target.GetType(), field);
			if (fi == null)
			{
				throw new MissingFieldException(target.GetType().Name, field);
			}
			return fi.GetValue(target);
		}

		static FieldInfo FindField(Type type, string field)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (fi != null)
				{
					return fi;
				}
			}
			return null;
		}

		static object ConvertValue(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type.IsArray && value is IEnumerable)
			{
				List<object> items = new List<object>();
				foreach (object o in (IEnumerable)value)
				{
					items.Add(o);
				}
				Array arr = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					arr.SetValue(ConvertValue(items[i], type.GetElementType()), i);
				}
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value is IEnumerable)
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type elem = type.GetGenericArguments()[0];
				foreach (object o in (IEnumerable)value)
				{
					list.Add(ConvertValue(o, elem));
				}
				return list;
			}
			if (type.IsEnum)
			{
				if (value is string)
				{
					return Enum.Parse(type, (string)value);
				}
				return Enum.ToObject(type, value);
			}
			// a GameObject given where a component is wanted, and the other way round
			if (value is GameObject && typeof(Component).IsAssignableFrom(type))
			{
				return ((GameObject)value).GetComponent(type);
			}
			if (value is Component && type == typeof(GameObject))
			{
				return ((Component)value).gameObject;
			}
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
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

// The engine stand-in's player loop: object registry, lifecycle messages, coroutines, Invoke timers,
// end-of-frame destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop and the registry of scene objects (internal; the host drives it through EngineHost).
	/// </summary>
	internal static class Engine
	{
		class DestroyEntry
		{
			public Object m_Object;
			public double m_Time;
		}

		class InvokeEntry
		{
			public MonoBehaviour m_Owner;
			public string m_Method;
			public double m_Time;
			public bool m_Done;
		}

		internal static Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
		internal static string s_ActiveScene = "";
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static bool s_Building = false;
		internal static string s_PendingScene = null;
		internal static List<AsyncOperation> s_AsyncLoads = new List<AsyncOperation>();

		/// <summary>Called once a frame before FixedUpdate with the scaled delta time (physics owner may hook in).</summary>
		internal static Action<float> s_PhysicsStep = null;

		/// <summary>Called by ResetAll after the objects are gone (other stand-ins reset their statics here).</summary>
		internal static Action s_ResetHooks = null;

		static List<GameObject> s_Pending = null;
		static HashSet<GameObject> s_PendingSet = null;
		static List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		////
		//// Registry
		////

		internal static void RegisterObject(GameObject go)
		{
			s_Objects.Add(go);
			if (s_Building)
			{
				AddPending(go);
			}
		}

		static void AddPending(GameObject go)
		{
			if (s_PendingSet.Add(go))
			{
				s_Pending.Add(go);
			}
		}

		/// <summary>Moves the object and its children out of the scene (prefab assets).</summary>
		internal static void MakePrefab(GameObject go)
		{
			go.m_IsPrefab = true;
			s_Objects.Remove(go);
			foreach (Component c in go.m_Components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null))
				{
					s_Behaviours.Remove(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				MakePrefab(child.m_GameObject);
			}
		}

		internal static void ComponentAdded(Component comp)
		{
			GameObject go = comp.m_GameObject;
			if (go.m_IsPrefab)
			{
				return;
			}
			MonoBehaviour mb = comp as MonoBehaviour;
			if (ReferenceEquals(mb, null))
			{
				return;
			}
			s_Behaviours.Add(mb);
			if (s_Building)
			{
				AddPending(go);
				return;
			}
			if (go.activeInHierarchy)
			{
				Wake(mb);
			}
		}

		/// <summary>An Instantiate finished building its copies: register their behaviours, then wake them (or wait for the scene build to end).</summary>
		internal static void ClonesCreated(List<GameObject> created)
		{
			foreach (GameObject go in created)
			{
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null))
					{
						s_Behaviours.Add(mb);
					}
				}
			}
			if (!s_Building && created.Count > 0)
			{
				ActivateTree(created[0]);
			}
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> result = new List<Object>();
			bool wantObjects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || go.m_IsPrefab || !go.activeInHierarchy)
				{
					continue;
				}
				if (wantObjects)
				{
					result.Add(go);
				}
				foreach (Component c in go.m_Components)
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
					{
						result.Add(c);
					}
				}
			}
			return result;
		}

		////
		//// Lifecycle
		////

		/// <summary>Awake (first time) and OnEnable (when enabled) of one behaviour on an active object.</summary>
		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_Destroyed)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		/// <summary>The object became active in the hierarchy: Awake/OnEnable down the tree.</summary>
		internal static void ActivateTree(GameObject go)
		{
			if (go.m_IsPrefab || go.m_Destroyed)
			{
				return;
			}
			if (s_Building)
			{
				AddPending(go);
				return;
			}
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null) && go.activeInHierarchy)
				{
					Wake(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
				{
					ActivateTree(child.m_GameObject);
				}
			}
		}

		/// <summary>The object became inactive in the hierarchy: OnDisable down the tree, coroutines stop.</summary>
		internal static void DeactivateTree(GameObject go)
		{
			if (go.m_IsPrefab || go.m_Destroyed)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null))
				{
					continue;
				}
				StopCoroutines(mb, null);
				if (mb.m_EnableCalled)
				{
					mb.m_EnableCalled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
				{
					DeactivateTree(child.m_GameObject);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (ReferenceEquals(mb, null) || b.m_GameObject == null || b.m_GameObject.m_IsPrefab || s_Building || !mb.m_Awoken || mb.m_Destroyed)
			{
				return;
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Call(mb, "OnEnable");
			}
			else if (!mb.m_Enabled && mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		////
		//// Messages
		////

		/// <summary>The parameterless message method of that name, any access level, declared anywhere below MonoBehaviour.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Methods[type] = methods;
			}
			MethodInfo found;
			if (methods.TryGetValue(name, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition)
					{
						found = mi;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[name] = found;
			return found;
		}

		/// <summary>Calls a message method if the behaviour has it; an exception is logged and the loop goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo mi = FindMethod(mb.GetType(), name);
			if (mi == null)
			{
				return null;
			}
			try
			{
				return mi.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, mb);
				return null;
			}
		}

		/// <summary>Sends a message to every live behaviour on active scene objects.</summary>
		internal static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
				{
					Call(mb, name);
				}
			}
		}

		////
		//// Frame
		////

		static bool CanUpdate(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Started && mb.m_Enabled && !mb.m_GameObject.m_IsPrefab && mb.m_GameObject.activeInHierarchy;
		}

		/// <summary>One player-loop frame.</summary>
		internal static void Frame(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();

			// Start, before the first Update
			MonoBehaviour[] snap = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in snap)
			{
				if (!mb.m_Destroyed && mb.m_Awoken && !mb.m_Started && !mb.m_GameObject.m_IsPrefab && mb.isActiveAndEnabled)
				{
					mb.m_Started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null && mb.m_GameObject.activeInHierarchy)
					{
						StartCoroutine(mb, routine);
					}
				}
			}

			if (s_PhysicsStep != null)
			{
				try
				{
					s_PhysicsStep(Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			// FixedUpdate runs exactly once per frame, right after one physics step with the
			// frame's scaled delta. Unity runs both zero or more times per frame on a fixed
			// timestep.
			RunMessage(snap, "FixedUpdate");
			RunMessage(snap, "Update");
			RunCoroutines(false);
			RunInvokes();
			RunMessage(snap, "LateUpdate");
			// OnGUI is called once per frame here; Unity calls it once per GUI event, usually
			// several times a frame.
			RunMessage(snap, "OnGUI");
			RunCoroutines(true);
			RunDestroys();
			RunSceneLoads();
			Cleanup();
		}

		static void RunMessage(MonoBehaviour[] snap, string name)
		{
			foreach (MonoBehaviour mb in snap)
			{
				if (CanUpdate(mb))
				{
					Call(mb, name);
				}
			}
		}

		static void Cleanup()
		{
			s_Objects.RemoveAll(go => go.m_Destroyed || go.m_IsPrefab);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed || mb.m_GameObject.m_IsPrefab);
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_Invokes.RemoveAll(e => e.m_Done);
		}

		////
		//// Coroutines
		////

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e, c.m_Owner);
				c.m_Done = true;
				return;
			}
			if (!more || c.m_Done)
			{
				c.m_Done = true;
				return;
			}
			object y = c.m_Routine.Current;
			c.m_YieldFrame = Time.frameCount;
			if (y is WaitForSeconds)
			{
				c.m_WaitUntil = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
			}
			else if (y is IEnumerator && !(y is CustomYieldInstruction))
			{
				y = StartCoroutine(c.m_Owner, (IEnumerator)y);
			}
			c.m_Current = y;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object y = c.m_Current;
			if (y is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (y is Coroutine)
			{
				return ((Coroutine)y).m_Done;
			}
			if (Time.frameCount <= c.m_YieldFrame)
			{
				return false;
			}
			if (y is WaitForSeconds)
			{
				return Time.s_Time >= c.m_WaitUntil;
			}
			if (y is CustomYieldInstruction)
			{
				try
				{
					return !((CustomYieldInstruction)y).keepWaiting;
				}
				catch (Exception e)
				{
					Debug.LogException(e, c.m_Owner);
					c.m_Done = true;
					return false;
				}
			}
			if (y is AsyncOperation)
			{
				return ((AsyncOperation)y).isDone;
			}
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool stepped = false;
				foreach (Coroutine c in s_Coroutines.ToArray())
				{
					if (c.m_Done)
					{
						continue;
					}
					if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
					{
						c.m_Done = true;
						continue;
					}
					if (Ready(c, endOfFrame) && !c.m_Done)
					{
						Step(c);
						stepped = true;
					}
				}
				if (!stepped || endOfFrame)
				{
					break;
				}
			}
		}

		/// <summary>Stops the owner's coroutines (all, or those of one routine).</summary>
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (ReferenceEquals(c.m_Owner, owner) && (routine == null || ReferenceEquals(c.m_Routine, routine)))
				{
					c.m_Done = true;
				}
			}
		}

		////
		//// Invoke
		////

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			InvokeEntry e = new InvokeEntry();
			e.m_Owner = owner;
			e.m_Method = method;
			e.m_Time = Time.s_Time + Math.Max(0f, time);
			s_Invokes.Add(e);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.m_Done)
				{
					continue;
				}
				if (e.m_Owner.m_Destroyed)
				{
					e.m_Done = true;
					continue;
				}
				if (Time.s_Time < e.m_Time)
				{
					continue;
				}
				MethodInfo mi = FindMethod(e.m_Owner.GetType(), e.m_Method);
				if (mi == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.m_Owner.GetType().Name + "." + e.m_Method + " couldn't be called.");
					e.m_Done = true;
					continue;
				}
				e.m_Done = true;
				Call(e.m_Owner, e.m_Method);
			}
		}

		////
		//// Destroy
		////

		internal static void QueueDestroy(Object obj, float t)
		{
			DestroyEntry e = new DestroyEntry();
			e.m_Object = obj;
			e.m_Time = Time.s_Time + Math.Max(0f, t);
			s_Destroys.Add(e);
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10 && s_Destroys.Count > 0; pass++)
			{
				List<DestroyEntry> due = new List<DestroyEntry>();
				foreach (DestroyEntry e in s_Destroys)
				{
					if (e.m_Time <= Time.s_Time || e.m_Object.m_Destroyed)
					{
						due.Add(e);
					}
				}
				if (due.Count == 0)
				{
					break;
				}
				foreach (DestroyEntry e in due)
				{
					s_Destroys.Remove(e);
				}
				foreach (DestroyEntry e in due)
				{
					if (!e.m_Object.m_Destroyed)
					{
						DestroyNow(e.m_Object);
					}
				}
			}
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				CollectTree(child.m_GameObject, list);
			}
		}

		static void DisableAndDestroyMessages(MonoBehaviour mb)
		{
			StopCoroutines(mb, null);
			if (mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		/// <summary>Destroys now: OnDisable, OnDestroy, then removal (a GameObject takes its children along).</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						if (c is MonoBehaviour)
						{
							DisableAndDestroyMessages((MonoBehaviour)c);
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (!ReferenceEquals(mb, null) && mb.m_Awoken && !mb.m_Destroyed)
						{
							Call(mb, "OnDestroy");
						}
					}
				}
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components)
					{
						c.m_Destroyed = true;
					}
				}
				Transform parent = go.m_Transform.m_Parent;
				if (!ReferenceEquals(parent, null))
				{
					parent.m_Children.Remove(go.m_Transform);
				}
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component comp = obj as Component;
			if (!ReferenceEquals(comp, null))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (!ReferenceEquals(mb, null))
				{
					DisableAndDestroyMessages(mb);
					if (mb.m_Awoken)
					{
						Call(mb, "OnDestroy");
					}
				}
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		////
		//// Scenes
		////

		internal static void RequestSceneLoad(string name)
		{
			s_PendingScene = name;
		}

		static void RunSceneLoads()
		{
			foreach (AsyncOperation op in s_AsyncLoads.ToArray())
			{
				if (Time.frameCount <= op.m_RequestFrame)
				{
					continue;
				}
				s_AsyncLoads.Remove(op);
				LoadSceneNow(op.m_SceneName);
				op.Finish();
			}
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadSceneNow(name);
			}
		}

		/// <summary>Destroys the scene's objects (but DontDestroyOnLoad ones), builds the named scene, then Awake/OnEnable.</summary>
		internal static void LoadSceneNow(string name)
		{
			Action build;
			if (name == null || !s_SceneBuilders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && !go.m_IsPrefab && ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_DontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			Cleanup();
			s_ActiveScene = name;
			Time.s_LevelLoadTime = Time.s_Time;

			s_Pending = new List<GameObject>();
			s_PendingSet = new HashSet<GameObject>();
			s_Building = true;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_Building = false;
			}
			List<GameObject> pending = s_Pending;
			s_Pending = null;
			s_PendingSet = null;

			// Awake/OnEnable in creation order, as a scene file load
			foreach (GameObject go in pending)
			{
				if (go.m_Destroyed || go.m_IsPrefab || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && go.activeInHierarchy)
					{
						Wake(mb);
					}
				}
			}
			foreach (GameObject go in pending)
			{
				ActivateTree(go);
			}
		}

		////
		//// Reset
		////

		internal static void ResetAll()
		{
			s_Building = false;
			s_Pending = null;
			s_PendingSet = null;
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && !go.m_IsPrefab && ReferenceEquals(go.m_Transform.m_Parent, null))
				{
					DestroyNow(go);
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_AsyncLoads.Clear();
			s_PendingScene = null;
			s_ActiveScene = "";
			Time.Reset();
			Input.Reset();
			// Each reset restarts Random from the same fixed seed, so random sequences repeat from
			// run to run; Unity seeds it differently at each start.
			Random.InitState(Random.k_DefaultSeed);
			Resources.ClearCache();
			EngineHost.QuitRequested = false;
			if (s_ResetHooks != null)
			{
				s_ResetHooks();
			}
		}
	}
}

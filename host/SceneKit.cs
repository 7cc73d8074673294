// Small helpers for the scene builders: they create objects, components and the inspector's event
// wiring the way a scene file holds them. No game logic lives here.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneKit
{
	/// <summary>A plain object, under parent when given.</summary>
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		return Place(go, parent, active);
	}

	/// <summary>A UI object (with a RectTransform), under parent when given.</summary>
	public static GameObject UI(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		return Place(go, parent, active);
	}

	/// <summary>A prefab: an object held outside the scene.</summary>
	public static GameObject Prefab(string name, bool ui = false)
	{
		return ui ? EngineHost.CreatePrefab(name, typeof(RectTransform)) : EngineHost.CreatePrefab(name);
	}

	static GameObject Place(GameObject go, Transform parent, bool active)
	{
		if (parent != null)
			go.transform.SetParent(parent, false);
		if (!active)
			go.SetActive(false);
		return go;
	}

	/// <summary>A screen-space canvas with its scaler and raycaster.</summary>
	public static GameObject Canvas(string name, Transform parent = null, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Canvas>();
		go.AddComponent<CanvasScaler>();
		go.AddComponent<GraphicRaycaster>();
		return go;
	}

	public static Text Text(string name, Transform parent, string text = "", bool active = true)
	{
		Text t = UI(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>An image; with a sprite name, a blank placeholder sprite of that name (the art).</summary>
	public static Image Image(string name, Transform parent, string sprite = null, bool active = true)
	{
		Image image = UI(name, parent, active).AddComponent<Image>();
		if (sprite != null)
			image.sprite = Sprite(sprite);
		return image;
	}

	/// <summary>A blank placeholder sprite standing for the art of that name.</summary>
	public static Sprite Sprite(string name)
	{
		Sprite s = new Sprite();
		s.name = name;
		return s;
	}

	/// <summary>A button with an Image and a child Text, its OnClick calling target.method(argument).</summary>
	public static Button Button(string name, Transform parent, Component target, string method, object argument = null, string label = null, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (target != null)
			b.onClick.AddPersistentListener(target, method, argument);
		if (label != null)
			Text("Text", go.transform, label);
		return b;
	}

	/// <summary>Wires an existing button's OnClick to target.method(argument).</summary>
	public static Button OnClick(GameObject go, Component target, string method, object argument = null)
	{
		Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
		b.onClick.AddPersistentListener(target, method, argument);
		return b;
	}

	/// <summary>A text showing the string of a key in the current language (Text with MLTText).</summary>
	public static Text Label(string name, Transform parent, string key, bool active = true)
	{
		Text text = Text(name, parent, "", active);
		text.gameObject.AddComponent<MLTText>().m_TextKey = key;
		return text;
	}

	/// <summary>A button whose "Text" child shows the string of a key.</summary>
	public static Button KeyButton(string name, Transform parent, Component target, string method, string key, object argument = null, bool active = true)
	{
		Button b = Button(name, parent, target, method, argument, null, active);
		Label("Text", b.transform, key);
		return b;
	}

	/// <summary>A toggle whose change calls target.method (with the new value, or with argument when given).</summary>
	public static Toggle Toggle(string name, Transform parent, Component target, string method, object argument = null, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Image>();
		Toggle t = go.AddComponent<Toggle>();
		if (target != null)
			t.onValueChanged.AddPersistentListener(target, method, argument);
		return t;
	}

	/// <summary>A slider whose change calls target.method with the new value.</summary>
	public static Slider Slider(string name, Transform parent, Component target, string method, bool active = true)
	{
		Slider s = UI(name, parent, active).AddComponent<Slider>();
		if (target != null)
			s.onValueChanged.AddPersistentListener(target, method);
		return s;
	}

	/// <summary>An EventTrigger entry on go calling target.method(argument) for that event.</summary>
	public static void OnEvent(GameObject go, EventTriggerType type, Component target, string method, object argument = null)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = type;
		entry.callback.AddPersistentListener(target, method, argument);
		trigger.triggers.Add(entry);
	}

	/// <summary>The EventSystem object every UI scene has.</summary>
	public static GameObject EventSystem()
	{
		GameObject go = Obj("EventSystem");
		go.AddComponent<EventSystem>();
		go.AddComponent<StandaloneInputModule>();
		return go;
	}

	/// <summary>The loading screen (a prefab, or a scene object): its panel, a canvas of its own hidden until a load, shows the loading text and progress bar.</summary>
	public static LoadingScreen LoadingScreen(bool prefab)
	{
		GameObject go = prefab ? Prefab("LoadingScreen", true) : UI("LoadingScreen");
		LoadingScreen screen = go.AddComponent<LoadingScreen>();
		screen.m_Panel = Canvas("LoadingScreenPanel", go.transform);
		screen.m_Panel.AddComponent<Image>();
		Label("LoadingText", screen.m_Panel.transform, "Title_Loading");
		screen.m_ProgressBar = Image("ProgressBar", screen.m_Panel.transform, "ui_loadingBar");
		screen.m_ProgressBar.type = UnityEngine.UI.Image.Type.Filled;
		return screen;
	}

	/// <summary>An AudioSource playing a placeholder clip of that name.</summary>
	public static AudioSource Sound(string name, Transform parent)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = new AudioClip();
		source.clip.name = name;
		return source;
	}
}

// The player's typed input: each command is what a player did on the screen, handed to the game
// the way the Unity player's input and the scene's wiring would hand it; one frame follows each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Runs one command line, then one frame. Returns false when the command could not be done
	/// (the reason is printed).
	/// </summary>
	public static bool Execute(string line)
	{
		// Splitting with a null separator array splits on any whitespace, and RemoveEmptyEntries
		// drops the gaps between repeated spaces. A blank line therefore yields no words and falls
		// through to the default case.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		bool ok = false;
		try
		{
			// An empty word list switches on "", which no case matches, so it is reported as an
			// unknown command.
			switch (words.Length > 0 ? words[0] : "")
			{
				case "click": ok = Click(words); break;
				case "set": ok = Set(words); break;
				case "trigger": ok = Trigger(words); break;
				case "pointer": ok = Pointer(words); break;
				// Everything after "key" is rejoined with single spaces, so a button name
				// containing spaces survives. For example, "key  Fire   Two" presses "Fire Two".
				case "key": ok = words.Length >= 2; if (ok) EngineHost.PressButton(string.Join(" ", words, 1, words.Length - 1)); break;
				// Wait takes exactly one number, read with the invariant culture. A malformed
				// number throws, and the catch below reports it.
				case "wait": ok = words.Length == 2; if (ok) EngineHost.Run(ParseFloat(words[1])); break;
				case "screen": Console.Write(Screen()); ok = true; break;
				default: Console.WriteLine("Unknown command: " + line); break;
			}
		}
		catch (Exception e)
		{
			// Any exception from a handler lands here and is reported by type and message: a bad
			// number, a bad enum name, a missing object in Convert, or one thrown by the invoked
			// game method itself.
			Console.WriteLine("Command failed: " + line + ": " + e.GetType().Name + ": " + e.Message);
			ok = false;
		}
		// The frame runs after every line, including unknown and failed commands, so each line
		// always advances the game by exactly one frame.
		EngineHost.Frame();
		return ok;
	}

	//////////////////////////////////////////////////////////////////////////

	/// <summary>click [Object:]Type.Method [args]</summary>
	static bool Click(string[] words)
	{
		// At least the target word is needed; the arguments are optional.
		if (words.Length < 2)
			return Fail("usage: click [Object:]Type.Method [args]");
		string target = words[1];
		string objectName = null;
		// The object name is whatever comes before the first colon. Without a colon, any active
		// instance of the type may match.
		int colon = target.IndexOf(':');
		if (colon >= 0)
		{
			objectName = target.Substring(0, colon);
			target = target.Substring(colon + 1);
		}
		// The method is split off at the last dot, so a namespaced type keeps its dots. For
		// example, "Menu:UI.Shop.Open" gives object "Menu", type "UI.Shop" and method "Open".
		int dot = target.LastIndexOf('.');
		if (dot < 0)
			return Fail("usage: click [Object:]Type.Method [args]");
		string typeName = target.Substring(0, dot);
		string methodName = target.Substring(dot + 1);
		// FindType only returns types deriving from Component, so a non-component name fails here.
		Type type = FindType(typeName);
		if (type == null)
			return Fail("No type " + typeName);

		List<Component> found = new List<Component>();
		// FindObjectsOfType only returns active objects, which is why the failure messages speak
		// of "active".
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(type))
		{
			Component c = o as Component;
			if (c != null && (objectName == null || c.gameObject.name == objectName))
				found.Add(c);
		}
		if (found.Count == 0)
			return Fail("No active " + typeName + (objectName != null ? " on " + objectName : ""));
		// Two or more matches are refused, and the names are listed so the command can be repeated
		// with "Object:".
		if (found.Count > 1)
		{
			StringBuilder names = new StringBuilder();
			foreach (Component c in found)
				names.Append(" ").Append(c.gameObject.name);
			return Fail("Several active " + typeName + ", name one:" + names);
		}
		Component instance = found[0];

		// The method is picked by name and parameter count only. The first public instance method
		// in GetMethods order wins, so overloads with the same count are not told apart.
		int argCount = words.Length - 2;
		MethodInfo method = null;
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			if (m.Name == methodName && m.GetParameters().Length == argCount)
			{
				method = m;
				break;
			}
		}
		if (method == null)
			return Fail("No public method " + typeName + "." + methodName + " with " + argCount + " arguments");

		ParameterInfo[] parameters = method.GetParameters();
		object[] values = new object[argCount];
		for (int i = 0; i < argCount; ++i)
			values[i] = Convert(words[i + 2], parameters[i].ParameterType);

		// Only an active, interactable button wired to this call (with no fixed argument, or this
		// one) can be pressed.
		bool wired = false, pressable = false;
		// Every Button in the scene is searched for a persistent onClick call whose target is this
		// exact instance and whose method name matches.
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			Button b = go.GetComponent<Button>();
			if (b == null)
				continue;
			for (int i = 0; i < b.onClick.GetPersistentEventCount(); ++i)
			{
				object arg = b.onClick.GetPersistentArgument(i);
				// A null persistent argument means the call carries no fixed value. Otherwise it
				// must equal the single converted argument; for example, "click
				// ShopMainPanel.ClickedBuyGems 2" only matches the button whose fixed argument is
				// 2.
				if (b.onClick.GetPersistentTarget(i) == instance && b.onClick.GetPersistentMethodName(i) == methodName
					&& (arg == null || (argCount == 1 && arg.Equals(values[0]))))
				{
					wired = true;
					// If several buttons are wired to the same call, it is enough that one of them
					// is interactable and active.
					pressable |= b.interactable && b.isActiveAndEnabled;
				}
			}
		}
		// The two messages separate a call whose button exists but is hidden or disabled from a
		// call that no button makes at all.
		if (!pressable)
			return Fail(wired ? "The control for " + typeName + "." + methodName + " is not pressable" : "No control on the screen calls " + typeName + "." + methodName);

		// DoNotWrapExceptions lets the method's own exception reach Execute's catch as it was
		// thrown, rather than wrapped in a TargetInvocationException.
		method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, values, null);
		return true;
	}

	/// <summary>set Object value: drags the slider or taps the toggle named Object.</summary>
	static bool Set(string[] words)
	{
		// Exactly the object name and one value are required.
		if (words.Length != 3)
			return Fail("usage: set Object value");
		GameObject go = FindActive(words[1]);
		if (go == null)
			return Fail("No active object " + words[1]);
		// The slider is checked first, so an object carrying both a Slider and a Toggle is treated
		// as a slider.
		Slider slider = go.GetComponent<Slider>();
		if (slider != null)
		{
			// Unity's value setter clamps the number to the slider's range and rounds it when the
			// slider uses whole numbers.
			slider.value = ParseFloat(words[2]);
			return true;
		}
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null)
		{
			// Only "on", "true" and "1" switch the toggle on; any other word, "yes" included,
			// switches it off.
			toggle.isOn = words[2] == "on" || words[2] == "true" || words[2] == "1";
			return true;
		}
		return Fail(words[1] + " is neither a slider nor a toggle");
	}

	/// <summary>trigger ObjectName EventType: a pointer event on the object's EventTrigger.</summary>
	static bool Trigger(string[] words)
	{
		if (words.Length != 3)
			return Fail("usage: trigger ObjectName EventType");
		GameObject go = FindActive(words[1]);
		if (go == null)
			return Fail("No active object " + words[1]);
		EventTrigger trigger = go.GetComponent<EventTrigger>();
		if (trigger == null)
			return Fail(words[1] + " has no EventTrigger");
		// Enum.Parse is case-sensitive here, so "pointerclick" throws and is reported by Execute.
		EventTriggerType type = (EventTriggerType)Enum.Parse(typeof(EventTriggerType), words[2]);
		// The event data carries the current EventSystem, the present mouse position and the
		// object itself as the selected object.
		PointerEventData data = new PointerEventData(EventSystem.current);
		data.position = Input.mousePosition;
		data.selectedObject = go;
		bool any = false;
		// Every entry registered for this event type is invoked in list order, not just the first.
		foreach (EventTrigger.Entry entry in trigger.triggers)
		{
			if (entry.eventID == type)
			{
				entry.callback.Invoke(data);
				any = true;
			}
		}
		// Fail runs only when no entry matched, because the || stops at a true value.
		return any || Fail(words[1] + " has no " + words[2] + " entry");
	}

	/// <summary>pointer X Y [down|up]</summary>
	static bool Pointer(string[] words)
	{
		if (words.Length < 3)
			return Fail("usage: pointer X Y [down|up]");
		EngineHost.SetPointer(new Vector2(ParseFloat(words[1]), ParseFloat(words[2])));
		// A fourth word of "down" presses button 0, and any other word releases it. With only X
		// and Y the button state is left as it was.
		if (words.Length > 3)
			EngineHost.SetMouseButton(0, words[3] == "down");
		return true;
	}

	/// <summary>
	/// What the screen shows: each active canvas, and under it each active Text, Image with a
	/// sprite, Button, Toggle and Slider, by path.
	/// </summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
		{
			// Disabled canvases are skipped, and so are canvases with a Canvas above them. Each
			// nested canvas is therefore printed once, inside its root canvas's tree.
			if (!canvas.enabled || (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null))
				continue;
			sb.Append("[").Append(canvas.gameObject.name).Append("]\n");
			Describe(canvas.transform, "", sb);
		}
		return sb.ToString();
	}

	static void Describe(Transform t, string path, StringBuilder sb)
	{
		// Enumerating a Transform visits its direct children; the recursion at the end walks each
		// subtree depth-first.
		foreach (Transform child in t)
		{
			// An inactive child is skipped together with its whole subtree.
			if (!child.gameObject.activeSelf)
				continue;
			// Paths are slash-joined from the canvas down; for example,
			// "Panel/QuestSlot1/questText".
			string p = path.Length == 0 ? child.name : path + "/" + child.name;
			Text text = child.GetComponent<Text>();
			if (text != null && text.enabled)
				sb.Append("  ").Append(p).Append(": \"").Append(text.text.Replace("\n", "\\n")).Append("\"\n");
			Image image = child.GetComponent<Image>();
			// Images without a sprite are left out of the listing.
			if (image != null && image.enabled && image.sprite != null)
				sb.Append("  ").Append(p).Append(": image ").Append(image.sprite.name).Append("\n");
			Button button = child.GetComponent<Button>();
			if (button != null)
				sb.Append("  ").Append(p).Append(": button").Append(button.interactable ? "" : " (not interactable)").Append("\n");
			Toggle toggle = child.GetComponent<Toggle>();
			if (toggle != null)
				sb.Append("  ").Append(p).Append(": toggle ").Append(toggle.isOn ? "on" : "off").Append("\n");
			Slider slider = child.GetComponent<Slider>();
			if (slider != null)
				sb.Append("  ").Append(p).Append(": slider ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append("\n");
			// One object can print several lines, one for each of these components it carries,
			// before its children are described.
			Describe(child, p, sb);
		}
	}

	//////////////////////////////////////////////////////////////////////////

	static bool Fail(string why)
	{
		Console.WriteLine(why);
		return false;
	}

	static float ParseFloat(string s)
	{
		// The invariant culture makes "." the decimal point whatever the machine's locale; a
		// malformed number throws FormatException.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Type FindType(string name)
	{
		// Assemblies are searched in load order. Assembly.GetType needs the full name, namespace
		// included, and a non-component type of that name is passed over.
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type t = a.GetType(name);
			if (t != null && typeof(Component).IsAssignableFrom(t))
				return t;
		}
		return null;
	}

	/// <summary>The active object of that name, or of that path from a root.</summary>
	static GameObject FindActive(string name)
	{
		// The plain-name pass only takes objects active in the hierarchy. With duplicate names,
		// whichever one FindObjectsOfType lists first is returned.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name == name && t.gameObject.activeInHierarchy)
				return t.gameObject;
		}
		// GameObject.Find also accepts a slash path, which covers names the first pass did not
		// match.
		return GameObject.Find(name);
	}

	static object Convert(string word, Type type)
	{
		// Int, float, bool, string and enum parameters are parsed from the word. Any other
		// parameter type is treated as a reference to an object named by the word.
		if (type == typeof(int))
			return int.Parse(word, CultureInfo.InvariantCulture);
		if (type == typeof(float))
			return ParseFloat(word);
		if (type == typeof(bool))
			return bool.Parse(word);
		if (type == typeof(string))
			return word;
		if (type.IsEnum)
			return Enum.Parse(type, word);
		GameObject go = FindActive(word);
		if (go == null)
			throw new ArgumentException("No active object " + word);
		// For a component parameter, this returns that component on the named object, or null if
		// the object has none.
		return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
	}
}

// Stand-in for UnityEngine.Resources: text from the Resources folder beside the program, blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	/// <summary>A text file asset (Resources.Load of a .txt, .json, .xml, .csv or .bytes file).</summary>
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public string text
		{
			get
			{
				// a UTF-8 byte order mark is not part of the text
				if (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF)
				{
					return Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3);
				}
				return Encoding.UTF8.GetString(m_Bytes);
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// Loads assets by path under AppContext.BaseDirectory/Resources. Text files come back as TextAsset;
	/// other asset types (art) as a blank placeholder named after the path (the same one each time).
	/// </summary>
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml", ".fnt" };
		static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
			{
				return null;
			}
			string key = systemTypeInstance.FullName + ":" + path;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && cached)
			{
				return cached;
			}
			Object result = LoadNew(path, systemTypeInstance);
			if (!ReferenceEquals(result, null))
			{
				s_Cache[key] = result;
			}
			return result;
		}

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}

		////
		//// Helpers
		////

		static Object LoadNew(string path, Type type)
		{
			string file = FindTextFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset asset = new TextAsset(File.ReadAllBytes(file));
				asset.name = Path.GetFileNameWithoutExtension(file);
				return asset;
			}
			if (type == typeof(TextAsset))
			{
				return null;
			}
			if (type == typeof(Object))
			{
				// untyped: art under a Materials folder is a material, anything else a prefab
				type = path.Replace('\\', '/').Split('/')[0].IndexOf("Material", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(Material) : typeof(GameObject);
			}
			string assetName = Path.GetFileName(path);
			if (type == typeof(GameObject))
			{
				return EngineHost.CreatePrefab(assetName);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract)
				{
					return null;
				}
				GameObject prefab = EngineHost.CreatePrefab(assetName);
				return prefab.AddComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
			{
				return null;
			}
			Object placeholder;
			try
			{
				placeholder = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				placeholder = (Object)RuntimeHelpers.GetUninitializedObject(type);
			}
			placeholder.m_Name = assetName;
			return placeholder;
		}

		static string FindTextFile(string path)
		{
			string baseDir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(baseDir, path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string name = Path.GetFileName(full);
			foreach (string ext in s_TextExtensions)
			{
				string candidate = Path.Combine(dir, name + ext);
				if (File.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}
	}
}

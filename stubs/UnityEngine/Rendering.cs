// Stand-in for Unity's rendering types: they keep the state the code sets and reads back; nothing draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Texture sampling filter.</summary>
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	/// <summary>Texture addressing at the edges.</summary>
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

	/// <summary>Pixel formats (only a few are named).</summary>
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	//////////////////////////////////////////////////////////////////////////
	/// <summary>Shader: a name, and the stable ids of property names.</summary>
	public class Shader : Object
	{
		private static Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
		private static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public Shader() { }
		private Shader(string shaderName) { name = shaderName; }

		/// <summary>The same id for the same name, for the life of the process.</summary>
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_PropertyIds.TryGetValue(name, out id))
			{
				id = s_PropertyIds.Count + 1;
				s_PropertyIds[name] = id;
			}
			return id;
		}

		/// <summary>The shader of that name (every name is known here).</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader(name);
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>A material: a shader and its property values, keyed by property id.</summary>
	public class Material : Object
	{
		private Shader m_Shader;
		private Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
		private Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		private Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
		private int m_RenderQueue = 2000;

		public Material() : this(Shader.Find("Standard")) { }

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = shader != null ? shader.name : "";
		}

		/// <summary>A copy of source's shader and property values.</summary>
		public Material(Material source)
		{
			if (source == null) throw new ArgumentNullException("source");
			name = source.name;
			m_Shader = source.m_Shader;
			m_Colors = new Dictionary<int, Color>(source.m_Colors);
			m_Floats = new Dictionary<int, float>(source.m_Floats);
			m_Textures = new Dictionary<int, Texture>(source.m_Textures);
			m_RenderQueue = source.m_RenderQueue;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
		public bool HasProperty(int nameID)
		{
			return m_Colors.ContainsKey(nameID) || m_Floats.ContainsKey(nameID) || m_Textures.ContainsKey(nameID);
		}

		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { m_Colors[nameID] = value; }
		/// <summary>The colour set under that name; white when none was set (as an unset _Color reads).</summary>
		public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
		public Color GetColor(int nameID)
		{
			Color c;
			return m_Colors.TryGetValue(nameID, out c) ? c : Color.white;
		}

		public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
		public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
		public float GetFloat(int nameID)
		{
			float f;
			return m_Floats.TryGetValue(nameID, out f) ? f : 0f;
		}
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public int GetInt(string name) { return (int)GetFloat(name); }

		public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
		public void SetTexture(int nameID, Texture value) { m_Textures[nameID] = value; }
		public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
		public Texture GetTexture(int nameID)
		{
			Texture t;
			return m_Textures.TryGetValue(nameID, out t) ? t : null;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>Base of the textures: a size and sampling settings.</summary>
	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
	}

	/// <summary>A texture with pixels the code can set and read (Apply uploads nothing).</summary>
	public class Texture2D : Texture
	{
		private Color[] m_Pixels;
		private TextureFormat m_Format = TextureFormat.RGBA32;

		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			m_Format = format;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}

		public TextureFormat format { get { return m_Format; } }

		public static Texture2D whiteTexture
		{
			get
			{
				Texture2D t = new Texture2D(4, 4);
				for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = Color.white;
				return t;
			}
		}
		public static Texture2D blackTexture
		{
			get
			{
				Texture2D t = new Texture2D(4, 4);
				for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = Color.black;
				return t;
			}
		}

		private int Index(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return y * m_Width + x;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0) return Color.clear;
			return m_Pixels[Index(x, y)];
		}
		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
		}
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
			return true;
		}
	}

	/// <summary>A texture a camera renders into.</summary>
	public class RenderTexture : Texture
	{
		private int m_Depth;
		private bool m_Created = false;

		public RenderTexture() : this(256, 256, 24) { }
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			m_Depth = depth;
		}

		public static RenderTexture active { get; set; }

		public int depth { get { return m_Depth; } set { m_Depth = value; } }
		public bool Create() { m_Created = true; return true; }
		public void Release() { m_Created = false; }
		public bool IsCreated() { return m_Created; }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>A picture cut from a texture, for UI images.</summary>
	public class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_Pivot;
		private float m_PixelsPerUnit = 100f;

		public Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.m_Texture = texture;
			s.m_Rect = rect;
			s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.m_PixelsPerUnit = pixelsPerUnit;
			if (texture != null) s.name = texture.name;
			return s;
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Rect textureRect { get { return m_Rect; } }
		/// <summary>The pivot in pixels from the rect's bottom-left corner.</summary>
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit);
				Vector2 centre = new Vector2((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit);
				return new Bounds(centre, size);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>Base of the renderers: enabled and the materials.</summary>
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_SharedMaterials = new Material[0];
		private bool m_Instanced = false;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		/// <summary>The first material as assigned, shared with whoever else uses it.</summary>
		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set
			{
				if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
				else m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
				m_SharedMaterials[0] = value;
				m_Instanced = false;
			}
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set
			{
				m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
				m_Instanced = false;
			}
		}

		/// <summary>As Unity: this renderer's own copy of its materials, made on first use (a default one when it has none).</summary>
		public Material material
		{
			get
			{
				MakeInstances();
				return m_SharedMaterials[0];
			}
			set
			{
				if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
				else m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
				m_SharedMaterials[0] = value;
				m_Instanced = true;
			}
		}
		public Material[] materials
		{
			get
			{
				MakeInstances();
				return (Material[])m_SharedMaterials.Clone();
			}
			set
			{
				m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
				m_Instanced = true;
			}
		}

		private void MakeInstances()
		{
			if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
			if (m_Instanced) return;
			Material[] copies = new Material[m_SharedMaterials.Length];
			for (int i = 0; i < copies.Length; i++)
			{
				Material src = m_SharedMaterials[i];
				if (src == null) continue;
				copies[i] = new Material(src);
				copies[i].name = src.name + " (Instance)";
			}
			m_SharedMaterials = copies;
			m_Instanced = true;
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	/// <summary>Draws a mesh (nothing here).</summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Draws a sprite (nothing here).</summary>
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	/// <summary>A trail behind a moving object: its settings, and Clear.</summary>
	public class TrailRenderer : Renderer
	{
		private int m_ClearCount = 0;

		public float time { get; set; } = 5f;
		public bool emitting { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float minVertexDistance { get; set; } = 0.1f;
		public bool autodestruct { get; set; }
		public int positionCount { get { return 0; } }
		/// <summary>How many times Clear has run (a trail here has no points to drop).</summary>
		public int clearCount { get { return m_ClearCount; } }

		public void Clear() { m_ClearCount++; }
	}

	/// <summary>A line through set points.</summary>
	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }

		public int positionCount
		{
			get { return m_Positions.Length; }
			set
			{
				Vector3[] next = new Vector3[Math.Max(0, value)];
				Array.Copy(m_Positions, next, Math.Min(next.Length, m_Positions.Length));
				m_Positions = next;
			}
		}
		public void SetPosition(int index, Vector3 position)
		{
			// a copy, so clones of this component don't share the points
			Vector3[] next = (Vector3[])m_Positions.Clone();
			next[index] = position;
			m_Positions = next;
		}
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetPositions(Vector3[] positions)
		{
			m_Positions = (Vector3[])positions.Clone();
		}
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	/// <summary>Holds a camera's skybox material.</summary>
	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	/// <summary>Scene-wide render settings.</summary>
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog { get; set; }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>The project's quality levels (Unity's six defaults) and settings.</summary>
	public static class QualitySettings
	{
		private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int s_Level = 5;

		public static string[] names { get { return (string[])s_Names.Clone(); } }
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; } = 0;
		public static int pixelLightCount { get; set; } = 4;
		public static float shadowDistance { get; set; } = 150f;
		public static float lodBias { get; set; } = 2f;
		public static int masterTextureLimit { get; set; } = 0;

		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
		}
	}
}

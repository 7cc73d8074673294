// Stand-in for Unity's rendering types: they keep the state the code sets and reads back; nothing draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Pixel formats (only a few are named).</summary>
	public enum TextureFormat { RGBA32 = 4 }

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
	/// <summary>A material: a shader (the property values set are not kept: nothing reads them back).</summary>
	public class Material : Object
	{
		private Shader m_Shader;

		public Material() : this(Shader.Find("Standard")) { }

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = shader != null ? shader.name : "";
		}

		/// <summary>A copy of source's name and shader.</summary>
		public Material(Material source)
		{
			if (source == null) throw new ArgumentNullException("source");
			name = source.name;
			m_Shader = source.m_Shader;
		}

		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { }

		public void SetFloat(int nameID, float value) { }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>Base of the textures: a size.</summary>
	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	/// <summary>A texture whose pixels the code sets (nothing reads them back; Apply uploads nothing).</summary>
	public class Texture2D : Texture
	{
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
		}

		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	/// <summary>A texture a camera renders into.</summary>
	public class RenderTexture : Texture
	{
		public RenderTexture() : this(256, 256, 24) { }
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>A picture cut from a texture, for UI images.</summary>
	public class Sprite : Object
	{
		public Sprite() { }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>Base of the renderers: enabled and the materials.</summary>
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_SharedMaterials = new Material[0];
		private bool m_Instanced = false;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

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
	}

	/// <summary>Draws a mesh (nothing here).</summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>A trail behind a moving object (none is drawn, so Clear has nothing to clear).</summary>
	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	/// <summary>A line through set points (nothing reads the points back, so none are kept).</summary>
	public class LineRenderer : Renderer
	{
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public void SetPosition(int index, Vector3 position) { }
	}

	/// <summary>Holds a camera's skybox material.</summary>
	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>The project's quality levels (Unity's six defaults) and settings.</summary>
	public static class QualitySettings
	{
		private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int s_Level = 5;

		public static string[] names { get { return (string[])s_Names.Clone(); } }

		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
		}
	}
}

// Stand-in for UnityEngine.Camera: projective screen/viewport/world conversions; nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A camera: real projective maths from its transform (it looks along its forward, +z unrotated),
	/// so screen, viewport and world points convert both ways. Nothing is drawn.
	/// </summary>
	public class Camera : Behaviour
	{
		private float m_FieldOfView = 60f;
		private float m_NearClipPlane = 0.3f;
		private float m_FarClipPlane = 1000f;
		private float m_Depth = 0f;
		private RenderTexture m_TargetTexture;

		//////////////////////////////////////////////////////////////////////////
		/// <summary>The first enabled camera tagged "MainCamera" on an active object, else the first enabled camera, else null.</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				for (int i = 0; i < all.Length; i++)
				{
					if (all[i].gameObject.tag == "MainCamera") return all[i];
				}
				return all.Length > 0 ? all[0] : null;
			}
		}

		/// <summary>The enabled cameras on active scene objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				Camera[] found = Object.FindObjectsOfType<Camera>();
				for (int i = 0; i < found.Length; i++)
				{
					if (found[i] != null && found[i].enabled && found[i].gameObject.activeInHierarchy) list.Add(found[i]);
				}
				return list.ToArray();
			}
		}

		//////////////////////////////////////////////////////////////////////////
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		/// <summary>The pixel rectangle the camera renders into (of its target texture, else of the screen).</summary>
		public Rect pixelRect
		{
			get
			{
				float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width;
				float h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
				return new Rect(0f, 0f, w, h);
			}
		}
		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>Half the view's height and width at distance 1.</summary>
		private void HalfExtents(out float halfW, out float halfH)
		{
			halfH = (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
			halfW = halfH * aspect;
		}

		/// <summary>Viewport (0..1, z = distance along forward) to camera-local space.</summary>
		private Vector3 ViewportToLocal(Vector3 v)
		{
			float halfW, halfH;
			HalfExtents(out halfW, out halfH);
			float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
			return new Vector3(nx * halfW * v.z, ny * halfH * v.z, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfW, halfH;
			HalfExtents(out halfW, out halfH);
			float z = local.z;
			if (Math.Abs(z) < 1E-7f) z = z < 0f ? -1E-7f : 1E-7f;
			float nx = local.x / (z * halfW);
			float ny = local.y / (z * halfH);
			return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ViewportToLocal(position);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		/// <summary>The ray from the near plane through the viewport point.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane + 1f));
			return new Ray(near, far - near);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}

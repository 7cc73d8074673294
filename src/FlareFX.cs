using System;
using UnityEngine;

/// <summary>
/// A glow at either end of a beam, with a colour and a size.
/// </summary>
public class FlareFX : MonoBehaviour
{
	protected Color m_Color = Color.white;
	protected float m_Size = 1f;

	////
	//// External functions
	////
	public void SetColor(Color color)
	{
		m_Color = color;
		Renderer rend = GetComponentInChildren<Renderer>();
		if (rend)
		{
			rend.material.SetColor("_Color", color);
		}
	}

	public Color GetColor()
	{
		return m_Color;
	}

	public void SetSize(float size)
	{
		m_Size = size;
		transform.localScale = new Vector3(size, size, size);
	}

	public float GetSize()
	{
		return m_Size;
	}
}

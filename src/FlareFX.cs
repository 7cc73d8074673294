using System;
using UnityEngine;

/// <summary>
/// A glow at either end of a beam, with a colour and a size.
/// </summary>
public class FlareFX : MonoBehaviour
{
	////
	//// External functions
	////
	public void SetColor(Color color)
	{
		Renderer rend = GetComponentInChildren<Renderer>();
		if (rend)
		{
			rend.material.SetColor("_Color", color);
		}
	}

	public void SetSize(float size)
	{
		transform.localScale = new Vector3(size, size, size);
	}
}

using System;
using UnityEngine;

/// <summary>
/// A component that comes in groups on one object; Utils finds one by m_GroupID and switches them
/// on and off through enabled.
/// </summary>
public class MultiComponent : MonoBehaviour
{
	public int m_GroupID;
}

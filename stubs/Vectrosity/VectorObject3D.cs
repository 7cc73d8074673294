// Stand-in for the Vectrosity plug-in's VectorObject3D: a plain component (the vector lines are
// not drawn here).
using UnityEngine;

namespace Vectrosity
{
	/// <summary>
	/// A 3D vector line object; only its presence matters.
	/// </summary>
	public class VectorObject3D : MonoBehaviour
	{
	}
}

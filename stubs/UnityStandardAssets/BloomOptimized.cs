// Stand-in for Unity Standard Assets' BloomOptimized image effect: a plain component that draws
// nothing; only its enabled flag matters.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// The camera bloom effect.
	/// </summary>
	public class BloomOptimized : MonoBehaviour
	{
	}
}

// Stand-in for UnityEngine.LayerMask: the project's layer names and masks.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A bit mask of layers. Layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI,
	/// 8 Friendly, 9 Enemy, 10 Neutral, 11 Pickup.
	/// </summary>
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
			s_Names[8] = "Friendly";
			s_Names[9] = "Enemy";
			s_Names[10] = "Neutral";
			s_Names[11] = "Pickup";
			s_Names[12] = "SmallEnemy";
			s_Names[13] = "EnemyStructure";
		}

		[SerializeField] int m_Mask;

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>The layer's index, -1 when there is no such layer.</summary>
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < s_Names.Length; i++)
			{
				if (s_Names[i] != null && s_Names[i] == layerName)
				{
					return i;
				}
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames != null)
			{
				foreach (string n in layerNames)
				{
					int layer = NameToLayer(n);
					if (layer != -1)
					{
						mask |= 1 << layer;
					}
				}
			}
			return mask;
		}
	}
}

/*
 * Exposes static calls that spawn effect and audio prefabs assigned in the Inspector, reached
 * through one static instance that Awake records. Every spawn first checks that this instance
 * exists and that its prefab field is set; otherwise it returns null or does nothing, so callers
 * must cope with a missing effect. Some effects are created through ObjectPoolManager.SpawnObject
 * and others through GameObject.Instantiate. Some are placed at a world point and others are
 * parented to a given Transform, and the EMP and nova spawns also start a camera shake.
 */
using UnityEngine;

public class FXManager : MonoBehaviour 
{
	public GameObject m_ExplosionPrefab;
	public GameObject m_ExplosionSmallPrefab;
	public GameObject m_SmokeTrailPrefab;
	public GameObject m_SmokePlumePrefab;
	public GameObject m_EMPStunPrefab;
	public GameObject m_PowerBoostPrefab;
	public GameObject m_CloakPrefab;
	public GameObject m_WarpPrefab;
	public GameObject m_WarpStationPrefab;
	public GameObject m_SpaceGemPickupPrefab;
	public GameObject m_CantPlacePrefab;
	public GameObject m_HealPrefab;
	public GameObject m_EMPPrefab;
	public GameObject m_NovaPrefab;
	public GameObject m_BuildPrefab;
	public GameObject m_LaserImpactPrefab;
	public GameObject m_RailImpactPrefab;
	public GameObject m_FlarePrefab;
	public GameObject m_StructureStatusPrefab;
	public GameObject m_MuzzleFlashFXPrefab;
	public GameObject m_StructureInvincibilityFXPrefab;
	public GameObject m_RadarPingPrefab;
	public GameObject m_StructureBuildAudioFXPrefab;
	public GameObject m_StructureActiveAudioFXPrefab;

	/// <summary>
	/// Awake overwrites this on every call, so if several FXManagers exist the last one to wake
	/// serves every spawn. The m_Instance checks use Unity's object truth test, so a destroyed
	/// instance reads as false.
	/// </summary>
	protected static FXManager m_Instance = null;

	void Awake()
	{
		m_Instance = this;
	}

	public static void SpawnExplosion(Vector3 pos, float size)
	{
		if (m_Instance)
		{
			// Only a size of exactly 0 selects the small explosion; any other value, including
			// 0.01 or a negative number, selects the full one, and size is used nowhere else.
			var prefab = (size == 0) ? m_Instance.m_ExplosionSmallPrefab : m_Instance.m_ExplosionPrefab;
            if (prefab != null)
            {
                ObjectPoolManager.SpawnObject(prefab, pos, Quaternion.identity);
            }
		}
	}

	public static void SpawnLaserImpactFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_LaserImpactPrefab != null)
        {
            ObjectPoolManager.SpawnObject(m_Instance.m_LaserImpactPrefab, pos, Quaternion.identity);
        }
    }
	
	/// <summary>
	/// dir is passed to the spawned object's RailImpactFX component when it has one; without that
	/// component, the effect still spawns and dir is ignored.
	/// </summary>
	public static void SpawnRailImpactFX(Vector3 pos, Vector3 dir)
	{
		if (m_Instance && m_Instance.m_RailImpactPrefab != null)
		{
            var spawnedObject = ObjectPoolManager.SpawnObject(m_Instance.m_RailImpactPrefab, pos, Quaternion.identity);
            if (spawnedObject)
            {
                var fx = spawnedObject.GetComponent<RailImpactFX>();
                if (fx)
                {
                    fx.SetDir(dir);
                }
            }
		}
	}

	/// <summary>
	/// The flare spawns at the parent's position and is then parented to it. The return value is
	/// its FlareFX component, which is null if the prefab has none.
	/// </summary>
	public static FlareFX SpawnFlareFX(Transform parent)
	{
		if (m_Instance && m_Instance.m_FlarePrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_FlarePrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
			}
			return obj.GetComponent<FlareFX>();
		}
		return null;
	}

	/// <summary>
	/// size becomes a uniform scale on all three axes, so a size of 1 keeps the prefab's own
	/// proportions and a size of 0 collapses the effect to nothing.
	/// </summary>
	public static GameObject SpawnEMPStunFX(Vector3 pos, float size)
	{
		if (m_Instance && m_Instance.m_EMPStunPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_EMPStunPrefab, pos, Quaternion.identity);
			if (obj)
			{
				obj.transform.localScale = new Vector3(size,size,size);
				return obj;
			}
		}
		return null;
	}

	public static GameObject SpawnSmokeTrailFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_SmokeTrailPrefab != null)
        {
            return ObjectPoolManager.SpawnObject(m_Instance.m_SmokeTrailPrefab, pos, Quaternion.identity);
        }
        return null;
	}

	/// <summary>
	/// No position or rotation is given, so the plume starts at the prefab's own transform and the
	/// caller must place it.
	/// </summary>
	public static GameObject SpawnSmokePlumeFX()
	{
		if (m_Instance && m_Instance.m_SmokePlumePrefab != null)
		{
			return GameObject.Instantiate(m_Instance.m_SmokePlumePrefab);
		}
		return null;
	}

	public static GameObject SpawnPowerBoostFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_PowerBoostPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_PowerBoostPrefab, pos, Quaternion.identity);
			if (obj)
			{
				// Special handling as main transform parenting not quite lined up
				obj.transform.Rotate(180,0,0);
				return obj;
			}
		}
		return null;
	}

	public static GameObject SpawnCloakFX(Vector3 pos, float size)
	{
		if (m_Instance && m_Instance.m_CloakPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_CloakPrefab, pos, Quaternion.identity);
			if (obj)
			{
				obj.transform.localScale = new Vector3(size,size,size);
				return obj;
			}
		}
		return null;
	}

	public static GameObject SpawnWarpFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_WarpPrefab != null)
        {
            return ObjectPoolManager.SpawnObject(m_Instance.m_WarpPrefab, pos, Quaternion.identity);
		}
		return null;
	}
		
	public static GameObject SpawnStationWarpFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_WarpStationPrefab != null)
		{
			return GameObject.Instantiate(m_Instance.m_WarpStationPrefab, pos, Quaternion.identity);
		}
		return null;
	}
	
	public static GameObject SpawnSpaceGemPickup(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_SpaceGemPickupPrefab != null)
		{
			return GameObject.Instantiate(m_Instance.m_SpaceGemPickupPrefab, pos, Quaternion.identity);
		}
		return null;
	}
	
	public static GameObject SpawnCantPlaceObject(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_CantPlacePrefab != null)
		{
			return GameObject.Instantiate(m_Instance.m_CantPlacePrefab, pos, Quaternion.identity);
		}
		return null;
	}

	public static GameObject SpawnHealFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_HealPrefab != null)
		{
			// The position is set after creation and the rotation is left as the prefab's own;
			// SpawnStructureStatusObject, SpawnEMP and SpawnNova place their objects the same way.
			var obj = GameObject.Instantiate(m_Instance.m_HealPrefab);
			if (obj)
			{
				obj.transform.position = pos;
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnStructureStatusObject(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_StructureStatusPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_StructureStatusPrefab);
			if (obj)
			{
				obj.transform.position = pos;
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnBuildFX(Transform parent)
	{
		if (m_Instance && m_Instance.m_BuildPrefab != null)
		{
			// The object is created at the parent's position with identity rotation before
			// SetParent. SetParent keeps the world pose by default, so the child stays where it
			// was created. The invincibility, radar ping and structure audio spawns follow the
			// same pattern.
			var obj = GameObject.Instantiate(m_Instance.m_BuildPrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnEMP(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_EMPPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_EMPPrefab);
			if (obj)
			{
				obj.transform.position = pos;
			}
			// The shake starts whenever the prefab is set, with duration and magnitude taken from
			// GlobalDefines; SpawnNova does the same with its own pair of values.
			GameCameraController.StartCameraShake(GlobalDefines.CAMERA_SHAKE_EMP_DURATION,GlobalDefines.CAMERA_SHAKE_EMP_MAGNITUDE);
			return obj;
		}
		return null;
	}

	public static GameObject SpawnNova(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_NovaPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_NovaPrefab);
			if (obj)
			{
				obj.transform.position = pos;
			}
			GameCameraController.StartCameraShake(GlobalDefines.CAMERA_SHAKE_NOVA_DURATION,GlobalDefines.CAMERA_SHAKE_NOVA_MAGNITUDE);
			return obj;
		}
		return null;
	}

	public static GameObject SpawnMuzzleFlashFX(Vector3 pos)
	{
		if (m_Instance && m_Instance.m_MuzzleFlashFXPrefab != null)
		{
            return ObjectPoolManager.SpawnObject(m_Instance.m_MuzzleFlashFXPrefab, pos, Quaternion.identity);
		}
		return null;
	}

	public static GameObject SpawnStructureInvincibilityFX(Transform parent)
	{
		if (m_Instance && m_Instance.m_StructureInvincibilityFXPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_StructureInvincibilityFXPrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnRadarPing(Transform parent, float duration = 0)
	{
		if (m_Instance && m_Instance.m_RadarPingPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_RadarPingPrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
				// A positive duration schedules destruction after that many seconds. The default
				// of 0, or any negative value, leaves the ping alive until the caller or its
				// parent removes it.
				if (duration>0)
					GameObject.Destroy(obj, duration);
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnStructureBuildAudioFX(Transform parent)
	{
		if (m_Instance && m_Instance.m_StructureBuildAudioFXPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_StructureBuildAudioFXPrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
			}
			return obj;
		}
		return null;
	}

	public static GameObject SpawnStructureActiveAudioFXPrefab(Transform parent)
	{
		if (m_Instance && m_Instance.m_StructureActiveAudioFXPrefab != null)
		{
			var obj = GameObject.Instantiate(m_Instance.m_StructureActiveAudioFXPrefab, parent.position, Quaternion.identity);
			if (obj)
			{
				obj.transform.SetParent(parent);
			}
			return obj;
		}
		return null;
	}
}

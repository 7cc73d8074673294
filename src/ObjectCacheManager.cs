/*
 * Caches the results of scene-wide searches: objects by tag, all power generators and all miners.
 * Each cache is filled on first request and dropped in LateUpdate once its own interval has
 * passed. Until then, callers get the same array, which can still hold objects destroyed since the
 * search and miss objects created after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectCacheManager : MonoBehaviour
{
    protected static ObjectCacheManager m_Instance = null;

    // Game object tags
    protected Dictionary<string, GameObject[]> m_GameObjectTagDictionary = new Dictionary<string, GameObject[]>();
	
    /// <summary>
    /// Advances with scaled deltaTime, so the cache lives longer in real time when the game is
    /// slowed and never expires while paused.
    /// </summary>
    protected float m_TagListResetTimer;

    // Powergens
    protected PowerGenerator[] m_PowerGenArray;
    protected float m_PowerGenResetTimer;

    // Miners
    protected Miner[] m_MinerArray;
    protected float m_MinerResetTimer;
	
	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;
	}

    void Start()
    {

    }

    void LateUpdate()
    {
        // Tag cache
        m_TagListResetTimer += Time.deltaTime;
        if (m_TagListResetTimer >= GlobalDefines.OBJECT_CACHE_MANAGER_TAG_LIST_RESET_TIME)
        {
            // Subtracting instead of zeroing keeps the overshoot. For example, with a 1.0
            // interval, a timer at 1.03 becomes 0.03.
            m_TagListResetTimer -= GlobalDefines.OBJECT_CACHE_MANAGER_TAG_LIST_RESET_TIME;
            m_GameObjectTagDictionary.Clear();
        }

        // Power gen
        m_PowerGenResetTimer += Time.deltaTime;
        if (m_PowerGenResetTimer >= GlobalDefines.OBJECT_CACHE_MANAGER_POWER_GEN_LIST_RESET_TIME)
        {
            m_PowerGenResetTimer -= GlobalDefines.OBJECT_CACHE_MANAGER_POWER_GEN_LIST_RESET_TIME;
            m_PowerGenArray = null;
        }

        // Miners
        m_MinerResetTimer += Time.deltaTime;
        if (m_MinerResetTimer >= GlobalDefines.OBJECT_CACHE_MANAGER_MINER_LIST_RESET_TIME)
        {
            m_MinerResetTimer -= GlobalDefines.OBJECT_CACHE_MANAGER_MINER_LIST_RESET_TIME;
            m_MinerArray = null;
        }
    }
	
	////
	//// External functions
	////
    public static GameObject[] GetObjectsWithTag(string tag)
    {
        GameObject[] result = null;

        // Empty results are cached too, so a tag with no objects is not searched again until the
        // next reset.
        if (!m_Instance.m_GameObjectTagDictionary.TryGetValue(tag, out result))
        {
			Utils.ProfilerStartSample("GetObjectsWithTag");
            result = GameObject.FindGameObjectsWithTag(tag);
            // Add cannot collide here because the lookup just missed.
            m_Instance.m_GameObjectTagDictionary.Add(tag, result);
			Utils.ProfilerEndSample();
        }

        return result;
    }

    public static PowerGenerator[] GetPowerGenerators()
    {
        if (m_Instance.m_PowerGenArray == null)
        {
            // Null marks the cache as unfilled. An empty result is kept as an empty array and not
            // searched again.
            m_Instance.m_PowerGenArray = UnityEngine.Object.FindObjectsOfType<PowerGenerator>();
        }
        return m_Instance.m_PowerGenArray;
    }

    public static Miner[] GetMiners()
    {
        if (m_Instance.m_MinerArray == null)
        {
            m_Instance.m_MinerArray = UnityEngine.Object.FindObjectsOfType<Miner>();
        }
        return m_Instance.m_MinerArray;
    }
}

using UnityEngine;

/// <summary>
/// Per-level spawn settings. InitLevelDefinitionData copies them into the matching AsteroidManager
/// fields.
/// </summary>
[System.Serializable]
public class AsteroidManagerData
{
    public AsteroidData[] m_Asteroids;
    public float m_TotalCrystalToSpawn;   // When spawning asteroids, keep incrementing until crystal in their size >= this param . Then this manager will delete remaining asteroids.
    public float m_CrystalCoef;           // 운석에 추가적으로 적용되는 coef. 실제 운석이 가진 수정은 운석의 크기로 결정된다. (CrystalStore파일에서)
    public float m_AsteroidSizeMax;       // 소행성 크기 랜덤 범위.
    public float m_AsteroidSizeMin;
    public float m_RangeMax;              // 소행성 랜덤 범위.
}

[System.Serializable]
public class AsteroidData
{
    public string m_NameOverride;
    public Vector2 m_Position;
    public Vector3 m_Scale;
}

/// <summary>
/// Builds the level's asteroid field in Start: first the asteroids placed by the level definition,
/// then random ones. It then counts them so it can tell when all are mined.
/// </summary>
public class AsteroidManager : MonoBehaviour {

    //-------------------------------------------

    // Components

    public GameObject m_AsteroidPrefab;
    public float m_TotalCrystalToSpawn;   // When spawning asteroids, keep incrementing until crystal in their size >= this param . Then this manager will delete remaining asteroids.
    public float m_CrystalCoef = 1f;      // 운석에 추가적으로 적용되는 coef. 실제 운석이 가진 수정은 운석의 크기로 결정된다. (CrystalStore파일에서)
    public float m_AsteroidSizeMax = 3f;  // 소행성 크기 랜덤 범위.
    public float m_AsteroidSizeMin = 1f;
    public float m_RangeMax = 50f;        // 소행성 랜덤 범위.

    //-------------------------------------------

    // Variables

    protected static AsteroidManager m_Instance = null;
    protected int m_AsteroidsRemaining;
    protected float m_AsteroidTotalCrystal;
    protected GameObject m_AsteroidParent;

    //-------------------------------------------

    void Awake()
    {
        m_Instance = this;
    }

    //-------------------------------------------

    void Start()
    {
        // 레벨 데이터 불러오기.
        InitLevelDefinitionData();
        // Must run after InitLevelDefinitionData. That call overwrites the spawn settings and
        // creates m_AsteroidParent, which SpawnAsteroids reparents into, with or without a level
        // definition.
        SpawnAsteroids();

        // Get starting data
        CrystalStore[] asteroids = FindObjectsOfType<CrystalStore>();
        // Counts every CrystalStore in the scene, both placed and random. The starting crystal
        // total is their sum at this point.
        if (asteroids != null)
        {
            m_AsteroidsRemaining = asteroids.Length;

            foreach (CrystalStore asteroid in asteroids)
            {
                m_AsteroidTotalCrystal += asteroid.m_Crystal;
            }
        }
    }

    //-------------------------------------------

    void Update()
    {
		
    }

    //-------------------------------------------

    public static void AsteroidFullyMined()
    {
        // Calls after the count reaches zero are ignored. Victory fires only on the step from one
        // to zero.
        if (m_Instance.m_AsteroidsRemaining > 0)
        {
            m_Instance.m_AsteroidsRemaining--;

            // Victory!
            if (m_Instance.m_AsteroidsRemaining == 0)
            {
                // Activate Victory.
                // HACK: Should probably do this via "gameModeData.m_VictoryConditionType" check on Victory_Destroy_All_Asteroids level.
                GameMode gameMode = PersistentDataManager.GetData().SelectedGameModeGet();
                // Only Endless and Protect modes end in victory when the asteroids run out.
                if (gameMode == GameMode.Endless || gameMode == GameMode.Protect)
                {
                    LevelManager.ActivateVictorySequence();
                }
            }
        }
    }

    //-------------------------------------------
    public static int GetAsteroidsRemaining()
    {
        return m_Instance.m_AsteroidsRemaining;
    }

    //-------------------------------------------

    public static float GetAsteroidTotalLevelStartingCrystal()
    {
        return m_Instance.m_AsteroidTotalCrystal;
    }

    //-------------------------------------------
    #region Asteroid Spawning
    //-------------------------------------------

    // Usually called on start.
    protected void SpawnAsteroids()
    {
        // Prefab.
        if (m_AsteroidPrefab != null && m_TotalCrystalToSpawn > 0f)
        {
            // Mask.
            int mask = LayerMask.GetMask("Friendly", "Neutral");

            float overallSize = 0f;
            float size = 0f;

            // Each placed asteroid adds size cubed times 100. For example, size 2 adds 800, so a
            // target of 5000 takes about seven of them. The last one may overshoot the target.
            while (overallSize < m_TotalCrystalToSpawn)
            {
                bool foundNewSpawnLocation = false;

                Vector3 position = Vector3.zero;

                // Safety loop.
                while (!foundNewSpawnLocation)
                {
                    // Random asteroid size
                    size = Random.Range(m_AsteroidSizeMin, m_AsteroidSizeMax);

                    // Random spawn position
                    Vector3 unitVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
                    unitVector.Normalize();
                    // Bigger asteroids are placed farther out. With min 1, max 3, range 50 and
                    // size 2, the distance is 0.5 * 50 * [0.6, 1], which is 15 to 25.
                    // m_AsteroidSizeMax must be greater than m_AsteroidSizeMin, or this divides by
                    // zero.
                    float range = (size - m_AsteroidSizeMin) / (m_AsteroidSizeMax - m_AsteroidSizeMin) * m_RangeMax * Random.Range(0.6f, 1.0f);
                    // Keeps every random asteroid at least 8 units from the origin.
                    if (range < 8f)
                    {
                        range = 8f;
                    }
                    position = unitVector * range;

                    // Only the Friendly and Neutral layers block a spot, tested with radius size /
                    // 2. The loop retries with a new size and position until a spot is clear, and
                    // there is no cap on tries.
                    Collider[] hits = Physics.OverlapSphere(position, size / 2f, mask);
                    if (hits.Length == 0)
                    {
                        // Found a free space, so use it.
                        overallSize += size * size * size * GlobalDefines.CMP_CRYSTAL_STORE_SCALE_MULTI;
                        foundNewSpawnLocation = true;
                    }
                }

                // Instantiate.
                GameObject asteroidGo = Instantiate(m_AsteroidPrefab, position, Quaternion.identity);

                if (asteroidGo != null)
                {
                    // Reparent so we can keep editor tidy.
                    asteroidGo.transform.SetParent(m_AsteroidParent.transform);

                    // Set visible size.
                    CrystalStore asteroidStore = asteroidGo.GetComponent<CrystalStore>();

                    // Random crystal amount.
                    asteroidStore.m_SetCrystalToObjectSize = false;
                    // The flag is cleared before the size and coefficient are set on the store.
                    asteroidStore.SetAsteroidSize(size);
                    asteroidStore.SetCrystalCoef(m_CrystalCoef);
                }
            }
        }
    }

    private void InitLevelDefinitionData()
    {
        // Get level definition data.
        LevelDefinition levelDef = LevelDefinitionManager.GetCurrentLevelDefinition();

        // Spawn asteroid.
        m_AsteroidParent = new GameObject();
        m_AsteroidParent.transform.name = "Asteroids";

        // Without a level definition, the spawn settings keep their inspector values.
        if (levelDef == null)
        {
            return;
        }

        GameObject asteroidGo = null;
        // Placed asteroids take position and scale from the data. They keep
        // m_SetCrystalToObjectSize true, so their crystal follows the object size.
        foreach (AsteroidData astData in levelDef.m_AsteroidManagerData.m_Asteroids)
        {
            // Instantiate and reparent.
            asteroidGo = Instantiate(m_AsteroidPrefab, astData.m_Position, Quaternion.identity);

            if (asteroidGo != null)
            {
                // Name override
                if (!string.IsNullOrEmpty(astData.m_NameOverride))
                {
                    asteroidGo.transform.name = astData.m_NameOverride;
                }

                // Reparent.
                asteroidGo.transform.SetParent(m_AsteroidParent.transform);

                // Set scale.
                asteroidGo.transform.localScale = astData.m_Scale;

                // Set visible size.
                CrystalStore asteroidStore = asteroidGo.GetComponent<CrystalStore>();

                // Default crystal amount.
                asteroidStore.m_SetCrystalToObjectSize = true;
            }
        }

        // From Definition.
        m_TotalCrystalToSpawn = levelDef.m_AsteroidManagerData.m_TotalCrystalToSpawn;
        // These definition values replace the inspector values, so the random spawn uses the
        // level's settings.
        m_CrystalCoef = levelDef.m_AsteroidManagerData.m_CrystalCoef;
        m_AsteroidSizeMax = levelDef.m_AsteroidManagerData.m_AsteroidSizeMax;
        m_AsteroidSizeMin = levelDef.m_AsteroidManagerData.m_AsteroidSizeMin;
        m_RangeMax = levelDef.m_AsteroidManagerData.m_RangeMax;
    }

    //-------------------------------------------
    #endregion
}

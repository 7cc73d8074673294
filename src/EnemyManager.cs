using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the level's enemy waves around the space station, at the edge of the play area. Campaign
/// levels play EnemyWaveData's waves; Endless and Protect send ever growing waves by the
/// ENEMY_MANAGER tables, and Online sends them every ONLINE_ENEMY_WAVE_SPAWN_TIME. It also counts
/// the waves spawned and destroyed for the level's objectives.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by EnemyType (index 0, Unknown, stays empty). The prefab's name names the wave in the
	/// incoming-wave alert.
	/// </summary>
	public GameObject[] m_EnemyPrefabs;
	/// <summary>
	/// Distance from the station at which waves appear.
	/// </summary>
	public float m_SpawnDistance = 60f;
	/// <summary>
	/// Enemies of a wave are scattered this far around the wave's point.
	/// </summary>
	public float m_SpawnSpread = 4f;
	public float m_EndlessFirstWaveTime = 20f;
	public float m_EndlessWaveTime = 40f;

	protected static EnemyManager m_Instance = null;

	protected GameMode m_GameMode;
	protected EnemyWave[] m_CampaignWaves;
	protected int m_NextWave;
	protected int m_EndlessWaveNumber;
	protected float m_WaveTimer;
	protected bool m_bWaitingForWave;
	protected int m_WaitWaveIndex;
	protected Vector3 m_Centre = Vector3.zero;
	protected GameObject m_EnemyParent;
	protected List<List<GameObject>> m_Waves = new List<List<GameObject>>();
	protected List<bool> m_WaveDestroyed = new List<bool>();
	protected int m_NumWavesDestroyed;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		m_Instance = this;
	}

	void Start()
	{
		m_GameMode = PersistentDataManager.GetData().SelectedGameModeGet();
		GameObject station = GameObject.Find("SpaceStation");
		if (station)
		{
			m_Centre = station.transform.position;
		}
		m_EnemyParent = new GameObject();
		m_EnemyParent.name = "Enemies";
		if (m_GameMode == GameMode.Campaign)
		{
			m_CampaignWaves = EnemyWaveData.GetWaveDataForLevel();
			if (m_CampaignWaves != null && m_CampaignWaves.Length > 0)
			{
				m_WaveTimer = m_CampaignWaves[0].m_SpawnTime;
			}
		}
		else if (m_GameMode == GameMode.Online)
		{
			m_WaveTimer = GlobalDefines.ONLINE_ENEMY_WAVE_SPAWN_TIME;
		}
		else
		{
			m_WaveTimer = m_EndlessFirstWaveTime;
		}
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	void Update()
	{
		UpdateWavesDestroyed();
		if (LevelManager.GetLevelState() != LevelManager.LevelState.InProgress)
		{
			return;
		}
		// A wave marked to pause holds the next one back until it is destroyed.
		if (m_bWaitingForWave)
		{
			if (!m_WaveDestroyed[m_WaitWaveIndex])
			{
				return;
			}
			m_bWaitingForWave = false;
		}
		if (m_GameMode == GameMode.Campaign && (m_CampaignWaves == null || m_NextWave >= m_CampaignWaves.Length))
		{
			return;
		}
		m_WaveTimer -= Time.deltaTime;
		if (m_WaveTimer > 0f)
		{
			return;
		}
		if (m_GameMode == GameMode.Campaign)
		{
			SpawnCampaignWave();
		}
		else
		{
			SpawnEndlessWave();
			m_WaveTimer = (m_GameMode == GameMode.Online) ? GlobalDefines.ONLINE_ENEMY_WAVE_SPAWN_TIME : m_EndlessWaveTime;
		}
	}

	////
	//// External functions
	////
	/// <summary>
	/// True once a campaign level's waves have all been spawned and destroyed (a level without
	/// waves has none left). Never in the endless modes.
	/// </summary>
	public static bool AreAllWavesDestroyed()
	{
		if (m_Instance == null || m_Instance.m_GameMode != GameMode.Campaign)
		{
			return false;
		}
		int total = (m_Instance.m_CampaignWaves == null) ? 0 : m_Instance.m_CampaignWaves.Length;
		return m_Instance.m_NextWave >= total && m_Instance.m_NumWavesDestroyed >= m_Instance.m_Waves.Count;
	}

	public static int GetNumWavesSpawned()
	{
		return (m_Instance == null) ? 0 : m_Instance.m_Waves.Count;
	}

	public static int GetNumWavesDestroyed()
	{
		return (m_Instance == null) ? 0 : m_Instance.m_NumWavesDestroyed;
	}

	/// <summary>
	/// The campaign level's number of waves (0 in the endless modes).
	/// </summary>
	public static int GetNumWavesTotal()
	{
		if (m_Instance == null || m_Instance.m_CampaignWaves == null)
		{
			return 0;
		}
		return m_Instance.m_CampaignWaves.Length;
	}

	////
	//// Helper functions
	////
	protected void SpawnCampaignWave()
	{
		EnemyWave wave = m_CampaignWaves[m_NextWave];
		m_NextWave++;
		int index = SpawnWave(new EnemyType[] { wave.m_Type }, new int[] { wave.m_Quantity }, wave.m_Position, 1f);
		if (wave.m_bPauseAfterWaveSpawned && index >= 0)
		{
			m_bWaitingForWave = true;
			m_WaitWaveIndex = index;
		}
		if (m_NextWave < m_CampaignWaves.Length)
		{
			m_WaveTimer = m_CampaignWaves[m_NextWave].m_SpawnTime;
		}
	}

	/// <summary>
	/// Wave n brings, of each type whose ENEMY_MANAGER_MIN_WAVE it has reached,
	/// (n - min + 1) x ENEMY_MANAGER_SPAWN_QUANTITY rounded up; from ENEMY_HEALTH_BONUS_START_WAVE
	/// each wave's enemies get ENEMY_HEALTH_BONUS_PER_WAVE more health.
	/// </summary>
	protected void SpawnEndlessWave()
	{
		int wave = m_EndlessWaveNumber;
		m_EndlessWaveNumber++;
		int numTypes = Mathf.Min(GlobalDefines.ENEMY_MANAGER_SPAWN_QUANTITY.Length, GlobalDefines.ENEMY_MANAGER_MIN_WAVE.Length);
		EnemyType[] types = new EnemyType[numTypes];
		int[] counts = new int[numTypes];
		for (int t = 1; t < numTypes; t++)
		{
			types[t] = (EnemyType)t;
			int minWave = GlobalDefines.ENEMY_MANAGER_MIN_WAVE[t];
			if (wave >= minWave)
			{
				counts[t] = Mathf.CeilToInt((wave - minWave + 1) * GlobalDefines.ENEMY_MANAGER_SPAWN_QUANTITY[t]);
			}
		}
		float bonus = 1f;
		int waveNumber = wave + 1;
		if (waveNumber > GlobalDefines.ENEMY_HEALTH_BONUS_START_WAVE)
		{
			bonus += (waveNumber - GlobalDefines.ENEMY_HEALTH_BONUS_START_WAVE) * GlobalDefines.ENEMY_HEALTH_BONUS_PER_WAVE;
		}
		SpawnWave(types, counts, UnityEngine.Random.Range(0f, 360f), bonus);
	}

	/// <summary>
	/// Spawns counts[i] of types[i] at the bearing (degrees, clockwise from up) around the station,
	/// raises the incoming-wave alert and returns the wave's index (-1 when nothing spawned).
	/// </summary>
	protected int SpawnWave(EnemyType[] types, int[] counts, float bearing, float healthBonus)
	{
		float angle = bearing * Mathf.Deg2Rad;
		Vector3 point = m_Centre + new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0f) * m_SpawnDistance;
		List<GameObject> spawned = new List<GameObject>();
		string alertName = null;
		for (int i = 0; i < types.Length; i++)
		{
			GameObject prefab = GetPrefab(types[i]);
			if (prefab == null || counts[i] <= 0)
			{
				continue;
			}
			for (int n = 0; n < counts[i]; n++)
			{
				Vector3 pos = point + new Vector3(UnityEngine.Random.Range(-m_SpawnSpread, m_SpawnSpread), UnityEngine.Random.Range(-m_SpawnSpread, m_SpawnSpread), 0f);
				pos.z = GlobalDefines.ENEMY_FLY_HEIGHT;
				GameObject enemy = Instantiate(prefab, pos, Quaternion.identity);
				if (enemy == null)
				{
					continue;
				}
				enemy.transform.SetParent(m_EnemyParent.transform);
				EnemyController controller = enemy.GetComponent<EnemyController>();
				if (controller)
				{
					controller.SetHealthBonus(healthBonus);
				}
				spawned.Add(enemy);
			}
			// The alert names the biggest type of the wave.
			alertName = prefab.name;
		}
		if (spawned.Count == 0)
		{
			return -1;
		}
		m_Waves.Add(spawned);
		m_WaveDestroyed.Add(false);
		GameUIManager.ShowIncomingWaveUI(spawned.Count, alertName);
		AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.SpeechIncoming);
		return m_Waves.Count - 1;
	}

	protected GameObject GetPrefab(EnemyType type)
	{
		int index = (int)type;
		if (m_EnemyPrefabs == null || index <= 0 || index >= m_EnemyPrefabs.Length)
		{
			return null;
		}
		return m_EnemyPrefabs[index];
	}

	protected void UpdateWavesDestroyed()
	{
		for (int i = 0; i < m_Waves.Count; i++)
		{
			if (m_WaveDestroyed[i])
			{
				continue;
			}
			bool bAlive = false;
			foreach (GameObject enemy in m_Waves[i])
			{
				if (IsEnemyAlive(enemy))
				{
					bAlive = true;
					break;
				}
			}
			if (!bAlive)
			{
				m_WaveDestroyed[i] = true;
				m_NumWavesDestroyed++;
			}
		}
	}

	protected static bool IsEnemyAlive(GameObject enemy)
	{
		if (enemy == null)
		{
			return false;
		}
		ObjectController controller = enemy.GetComponent<ObjectController>();
		return controller == null || !controller.IsKilled();
	}
}

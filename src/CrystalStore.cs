using System;
using UnityEngine;

/// <summary>
/// The crystal an asteroid holds: its size cubed times CMP_CRYSTAL_STORE_SCALE_MULTI times the
/// level's crystal coefficient. Miners take it out; once empty the asteroid counts as mined and is
/// removed.
/// </summary>
public class CrystalStore : MonoBehaviour
{
	public float m_Crystal;
	/// <summary>
	/// True: the size is the object's scale (placed asteroids). False: the size given to
	/// SetAsteroidSize (random ones). Setting it counts the crystal anew for that size.
	/// </summary>
	public bool m_SetCrystalToObjectSize
	{
		get { return m_bSetCrystalToObjectSize; }
		set { m_bSetCrystalToObjectSize = value; UpdateCrystal(); }
	}

	[SerializeField] protected bool m_bSetCrystalToObjectSize = true;

	protected float m_AsteroidSize = 1f;
	protected float m_CrystalCoef = 1f;
	protected bool m_bEmpty;

	////
	//// General Unity callbacks
	////
	void Awake()
	{
		UpdateCrystal();
	}

	////
	//// External functions
	////
	/// <summary>
	/// Sets the visible size (uniform scale) and the crystal that goes with it.
	/// </summary>
	public void SetAsteroidSize(float size)
	{
		m_AsteroidSize = size;
		transform.localScale = new Vector3(size, size, size);
		UpdateCrystal();
	}

	public void SetCrystalCoef(float coef)
	{
		m_CrystalCoef = coef;
		UpdateCrystal();
	}

	public float GetAsteroidSize()
	{
		return m_bSetCrystalToObjectSize ? transform.localScale.x : m_AsteroidSize;
	}

	public bool IsEmpty()
	{
		return m_bEmpty || m_Crystal <= 0f;
	}

	/// <summary>
	/// Takes up to amount of crystal and returns what was taken. The last of it marks the asteroid
	/// mined: the daily quest and AsteroidManager are told, and the asteroid is removed.
	/// </summary>
	public float MineCrystal(float amount)
	{
		if (m_bEmpty || amount <= 0f)
		{
			return 0f;
		}
		float taken = Mathf.Min(amount, m_Crystal);
		m_Crystal -= taken;
		if (m_Crystal <= 0f)
		{
			m_Crystal = 0f;
			m_bEmpty = true;
			DailyQuestManager.NotifyAsteroidFullyMined();
			AsteroidManager.AsteroidFullyMined();
			Destroy(gameObject);
		}
		return taken;
	}

	////
	//// Helper functions
	////
	protected void UpdateCrystal()
	{
		float size = GetAsteroidSize();
		m_Crystal = size * size * size * GlobalDefines.CMP_CRYSTAL_STORE_SCALE_MULTI * m_CrystalCoef;
	}
}

using System;
using UnityEngine;

/// <summary>
/// A space gem left by a destroyed enemy (layer "Pickup"). Clicking it collects it into the level's
/// gems; uncollected, it fades away after m_LifeTime seconds.
/// </summary>
public class Pickup : MonoBehaviour
{
	public int m_SpaceGems = 1;
	public float m_LifeTime = 20f;

	protected bool m_bCollected;

	////
	//// General Unity callbacks
	////
	void Update()
	{
		m_LifeTime -= Time.deltaTime;
		if (m_LifeTime <= 0f && !m_bCollected)
		{
			m_bCollected = true;
			Destroy(gameObject);
		}
	}

	////
	//// External functions
	////
	public void Collect()
	{
		if (m_bCollected)
		{
			return;
		}
		m_bCollected = true;
		PlayerManager.AddSpaceGems(m_SpaceGems);
		AudioManager.PlayManagedSFX(AudioManager.ManagedSFX.GemPickup);
		Destroy(gameObject);
	}
}

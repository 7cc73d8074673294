/*
 * Expanding nova that grows to full range over its lifetime. Each frame it damages enemies and
 * enemy structures inside the current radius, with damage raised by the Nova damage upgrade, and
 * in FixedUpdate it pushes enemies. After 2 seconds its meshes start to fade. Once the lifetime is
 * reached it hides the meshes, stops emission and destroys itself when no particles remain.
 */
using System;
using UnityEngine;

public class WeaponNovaController : MonoBehaviour
{
	private void Start()
	{
		this.m_MeshRenderers = base.GetComponentsInChildren<MeshRenderer>();
		if (this.m_ParticleSystem)
		{
			this.m_Emission = this.m_ParticleSystem.emission;
		}
	}

	private void Update()
	{
		float prevLifeTime = this.m_LifeTime;
		// The clamp makes the last frame count only the time up to the limit, and the next frame
		// sees prevLifeTime at the limit and shuts down.
		this.m_LifeTime = Mathf.Min(this.m_LifeTime + Time.deltaTime, GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME);
		if (prevLifeTime >= GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME)
		{
			this.m_LifeTime = GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME;
			foreach (MeshRenderer meshRenderer in this.m_MeshRenderers)
			{
				if (meshRenderer)
				{
					meshRenderer.enabled = false;
				}
			}
			if (this.m_ParticleSystem)
			{
				this.m_Emission.enabled = false;
				if (this.m_ParticleSystem.particleCount == 0)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
			return;
		}
		float radius = GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_RANGE * (this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME);
		float diameter = radius * 2f;
		base.transform.localScale = new Vector3(diameter, diameter, diameter);
		float fadeStartTime = 2f;
		if (this.m_LifeTime > fadeStartTime)
		{
			// Alpha reaches 0 after FADE_TIME, so at 3 seconds it is 0.5.
			this.SetMeshAlpha(1f - (this.m_LifeTime - fadeStartTime) / FADE_TIME);
		}
		// Damage is per second of elapsed time: with a base of 100, an upgrade effect of 0.5 and a
		// 0.02 second frame, each hit deals 3.
		float elapsed = this.m_LifeTime - prevLifeTime;
		if (elapsed > 0f)
		{
			int layerMask = LayerMask.GetMask(new string[]
			{
				"Enemy",
				"EnemyStructure",
				"SmallEnemy"
			});
			Utils.ApplyDamageToTargetsInArea(base.transform.position, radius, elapsed * (GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_BASE_DAMAGE + GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_BASE_DAMAGE * PersistentDataManager.GetData().PersistentUpgradeGetEffect((int)PersistentUpgradeType.Nova_Damage)), layerMask, false);
		}
	}

	private void FixedUpdate()
	{
		if (this.m_LifeTime < GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME)
		{
			int layerMask = LayerMask.GetMask(new string[]
			{
				"Enemy",
				"SmallEnemy"
			});
			Utils.ApplyEMPPhysicsForceToTargetsInArea(base.transform.position, GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_RANGE * (this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_NOVA_LIFETIME), GlobalDefines.PHYSICS_NOVA_FORCE, layerMask);
		}
	}

	private void SetMeshAlpha(float alpha)
	{
		if (this.m_MeshRenderers != null)
		{
			Color color = new Color(1f, 1f, 1f, alpha);
			foreach (MeshRenderer meshRenderer in this.m_MeshRenderers)
			{
				if (meshRenderer)
				{
					// Reading material gives each renderer its own material instance, so the fade
					// affects only this nova.
					meshRenderer.material.SetColor("_Color", color);
				}
			}
		}
	}

	public ParticleSystem m_ParticleSystem;

	protected float m_LifeTime;

	protected MeshRenderer[] m_MeshRenderers;

	private ParticleSystem.EmissionModule m_Emission;

	private const float FADE_TIME = 2f;
}

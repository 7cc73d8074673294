using System;
using UnityEngine;

/// <summary>
/// Nova shockwave. It grows to radius 40 over 4 s and deals damage each frame in proportion to
/// elapsed time.
/// </summary>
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
		float lifeTime = this.m_LifeTime;
		this.m_LifeTime = Mathf.Min(this.m_LifeTime + Time.deltaTime, 4f);
		if (lifeTime >= 4f)
		{
			this.m_LifeTime = 4f;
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
		float num = 40f * (this.m_LifeTime / 4f);
		float num2 = num * 2f;
		base.transform.localScale = new Vector3(num2, num2, num2);
		float num3 = 2f;
		if (this.m_LifeTime > num3)
		{
			// Fades out over the last 2 s. At 3 s, alpha is 0.5.
			this.SetMeshAlpha(1f - (this.m_LifeTime - num3) / 2f);
		}
		lifeTime = this.m_LifeTime - lifeTime;
		// Frames where no time passes deal no damage.
		if (lifeTime > 0f)
		{
			int layerMask = LayerMask.GetMask(new string[]
			{
				"Enemy",
				"EnemyStructure",
				"SmallEnemy"
			});
			// The rate is 10 per second plus 10 times the upgrade effect. An effect of 0.5 gives
			// 15 per second, so 60 over 4 s to a target that stays in range.
			Utils.ApplyDamageToTargetsInArea(base.transform.position, num, lifeTime * (10f + 10f * PersistentDataManager.GetData().PersistentUpgradeGetEffect((int)PersistentUpgradeType.Nova_Damage)), layerMask, false);
		}
	}

	private void FixedUpdate()
	{
		if (this.m_LifeTime < 4f)
		{
			// The push force leaves out EnemyStructure, even though the damage includes it.
			int layerMask = LayerMask.GetMask(new string[]
			{
				"Enemy",
				"SmallEnemy"
			});
			Utils.ApplyEMPPhysicsForceToTargetsInArea(base.transform.position, 40f * (this.m_LifeTime / 4f), 8f, layerMask);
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

/*
 * In Online mode, when the current sector has an owner, spawns the opponent's structures under one
 * parent object. The base goes at a random point on a circle around the origin that has no
 * Friendly or Neutral colliders. Laser defenses go at positions stored in the sector data. Nothing
 * is spawned otherwise.
 */
using UnityEngine;

public class OpponentManager : MonoBehaviour
{
    public GameObject m_OpponentBasePrefab;
    public GameObject m_OpponentLaserDefensePrefab;

	protected GameObject m_OpponentParentObject;

    /// <summary>
    /// Radius of the circle the opponent base is placed on.
    /// </summary>
    protected float m_OpponentBaseDistance = 40.0f;

	////
	//// General Unity callbacks
	////
	void Start()
    {
        if (m_OpponentBasePrefab != null && PersistentDataManager.GetData().SelectedGameModeGet() == GameMode.Online)
        {
			SectorData sectorData = GameSparksManager.GetCurrentSectorData();
            // An empty owner id marks an unowned sector, and nothing is spawned for it.
            if (sectorData != null && !sectorData.ownerPlayerID.Equals(string.Empty))
            {
				// Create parent object
				m_OpponentParentObject = new GameObject();
				m_OpponentParentObject.transform.name = "OpponentStructures";

				// Create opponent base
                SpawnOpponentBase();

				// Spawn all opponent defenses
				if (sectorData.opponentLaserDefenses != null)
				{
					for (int iii = 0; iii < sectorData.opponentLaserDefenses.Length; iii++)
					{
						// Each stored 2D position is placed on the z = 0 plane.
						SpawnOpponentLaserDefense(sectorData.opponentLaserDefenses[iii]);
					}
				}
            }
        }
    }

    void Update()
    {

    }

	////
	//// Helper functions
	////
    protected void SpawnOpponentBase()
    {
        if (m_OpponentBasePrefab != null)
        {
            // Numbers for checks
            LayerMask layerMask = LayerMask.GetMask("Friendly", "Neutral");
            // The overlap test uses half of this value, a sphere of radius 2.5.
            float baseRadius = 5.0f;

            // Final object
            GameObject opponentBase = null;

            // Vector to opponent base
            bool bSuitablePositionFound = false;
            Vector3 opponentTargetPos = Vector3.zero;
            // There is no retry limit; the loop ends only when a clear position is found.
            while (bSuitablePositionFound == false)
            {
                // Random direction
                Vector3 v = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0.0f);
                v.Normalize();

                // Target position
                opponentTargetPos = v * m_OpponentBaseDistance;

                // Check for overlaps
                if (Physics.OverlapSphere(opponentTargetPos, baseRadius / 2.0f, layerMask).Length == 0)
                {
                    bSuitablePositionFound = true;
                }
            }

            // Instantiate
            opponentBase = GameObject.Instantiate(m_OpponentBasePrefab, opponentTargetPos, Quaternion.identity);

            // Set parent object
            if (opponentBase != null && m_OpponentParentObject != null)
            {
                // Grouped with the defenses under the same parent object.
                opponentBase.transform.SetParent(m_OpponentParentObject.transform);
            }
        }
    }

	protected void SpawnOpponentLaserDefense(Vector2 pos)
	{
		if (m_OpponentLaserDefensePrefab != null)
		{
			GameObject laserDefense = GameObject.Instantiate(m_OpponentLaserDefensePrefab, new Vector3(pos.x, pos.y, 0.0f), Quaternion.identity);

			// Set parent object
			if (laserDefense != null && m_OpponentParentObject != null)
			{
				// Shares the base's parent object, so all opponent structures sit under one node.
				laserDefense.transform.SetParent(m_OpponentParentObject.transform);
			}
		}
	}
}

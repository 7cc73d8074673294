/*
 * Picks one entry from a fixed table of environment looks when the scene starts and applies it to
 * the planet, its clouds, atmosphere, background skybox and nebulae. Start chooses the index:
 * outside Online mode it draws from a generator seeded by the level and campaign indices, so the
 * same pair of indices gives the same pick, while Online draws from the shared generator
 * unchanged. ApplyVariationData then gives each target a fresh material copy and sets colors on
 * it, loads the skybox material by number from Resources, and skips any target that is unassigned.
 */
using UnityEngine;

public class EnvironmentVariationManager : MonoBehaviour {

	public Transform m_Planet;
	public Transform m_Atmosphere;
	public Skybox m_BackgroundSkybox;
	public Transform[] m_Nebulae;
	public Transform m_PlanetClouds;

	/// <summary>
	/// One row of the look table; planetRotation is a set of Euler angles in degrees, applied as
	/// the planet's local rotation.
	/// </summary>
	private class EnvironmentData
	{
		public Vector3 planetRotation;
		public Color planetColor;
		public Color planetRimColor;
		public Color atmosphereColor;
		public int skyboxMaterialIndex;
		public Color nebulaeColor;

		/// <summary>
		/// The constructor takes nebulaeColor before skyboxMaterialIndex, which is the reverse of
		/// the field order, so in the table rows the final integer argument is the skybox number.
		/// </summary>
		public EnvironmentData(Vector3 planetRotation, Color planetColor, Color planetRimColor, Color atmosphereColor, Color nebulaeColor, int skyboxMaterialIndex)
		{
			this.planetRotation = planetRotation;
			this.planetColor = planetColor;
			this.planetRimColor = planetRimColor;
			this.atmosphereColor = atmosphereColor;
			this.skyboxMaterialIndex = skyboxMaterialIndex;
			this.nebulaeColor = nebulaeColor;
		}
	}

	/// <summary>
	/// Nine rows; in every row the atmosphere and nebula colors are equal, and the last argument
	/// picks Materials/StarsBG followed by that number.
	/// </summary>
	private static EnvironmentData[] m_EnvironmentDataArray =
	{
		new EnvironmentData(new Vector3(150,50,90), new Color(0x42/255f,0x3B/255f,0x4B/255f), new Color(0x9D/255f,0x93/255f,0xaf/255f), new Color(0x94/255f,0xa8/255f,0xb4/255f), new Color(0x94/255f,0xa8/255f,0xb4/255f), 1),
		new EnvironmentData(new Vector3(50,100,90), new Color(0x4C/255f,0x39/255f,0x29/255f), new Color(0xE4/255f,0x76/255f,0x3B/255f), new Color(0xB4/255f,0x68/255f,0x35/255f), new Color(0xB4/255f,0x68/255f,0x35/255f), 3),
		new EnvironmentData(new Vector3(150,50,90), new Color(0x2B/255f,0x25/255f,0x23/255f), new Color(0xB7/255f,0x34/255f,0x05/255f), new Color(0xA4/255f,0x39/255f,0x08/255f), new Color(0xA4/255f,0x39/255f,0x08/255f), 0),
		new EnvironmentData(new Vector3(100,75,90), new Color(0x25/255f,0x5D/255f,0xA8/255f), new Color(0x59/255f,0xAB/255f,0xAF/255f), new Color(0x3E/255f,0x93/255f,0xC1/255f), new Color(0x3E/255f,0x93/255f,0xC1/255f), 1),
		new EnvironmentData(new Vector3(100,75,90), new Color(0x44/255f,0x36/255f,0x52/255f), new Color(0xAF/255f,0x50/255f,0x1C/255f), new Color(0xA4/255f,0x7C/255f,0x02/255f), new Color(0xA4/255f,0x7C/255f,0x02/255f), 2),
		new EnvironmentData(new Vector3(100,75,90), new Color(0xA2/255f,0x40/255f,0x00/255f), new Color(0xFF/255f,0xAA/255f,0x42/255f), new Color(0xFF/255f,0xA9/255f,0x41/255f), new Color(0xFF/255f,0xA9/255f,0x41/255f), 2),
		new EnvironmentData(new Vector3(100,75,90), new Color(0x6E/255f,0x7C/255f,0x4B/255f), new Color(0x7E/255f,0xD2/255f,0x06/255f), new Color(0x92/255f,0xD4/255f,0x6C/255f), new Color(0x92/255f,0xD4/255f,0x6C/255f), 4),
		new EnvironmentData(new Vector3(50,100,90), new Color(0x02/255f,0x5B/255f,0x57/255f), new Color(0x9E/255f,0x24/255f,0xF4/255f), new Color(0x4C/255f,0x31/255f,0x9D/255f), new Color(0x4C/255f,0x31/255f,0x9D/255f), 5),
		new EnvironmentData(new Vector3(100,75,90), new Color(0x2A/255f,0x45/255f,0x3E/255f), new Color(0x1E/255f,0x83/255f,0x98/255f), new Color(0x16/255f,0x4E/255f,0x5B/255f), new Color(0x16/255f,0x4E/255f,0x5B/255f), 3)
	};

	void Start () 
	{
		var variationIndex = 0;
		LevelDefinition def = LevelDefinitionManager.GetCurrentLevelDefinition();
		if (def.m_GameMode != GameMode.Online)
		{
			// Ensure we always get same variation for challenge/campaign
			UnityEngine.Random.State RandomState = UnityEngine.Random.state;
			// For example, level index 3 in campaign index 2 gives seed 1000 + 3 * 2 = 1006.
			var seed = 1000 + def.m_LevelIndex * def.m_CampaignIndex;
			UnityEngine.Random.InitState(seed);
			// The integer overload of Range excludes its upper bound, so the index falls in
			// 0..Length-1 and always addresses a valid row.
			variationIndex = UnityEngine.Random.Range(0, m_EnvironmentDataArray.Length);
			// Restoring the saved state leaves the sequence seen by other Random users as if this
			// reseed never happened.
			UnityEngine.Random.state = RandomState;
		}
		else
			variationIndex = UnityEngine.Random.Range(0, m_EnvironmentDataArray.Length);
		var variationData = m_EnvironmentDataArray[variationIndex];
		ApplyVariationData(variationData);
	}

	private void ApplyVariationData(EnvironmentData variationData)
	{
		if (m_Planet) 
		{
			m_Planet.localRotation = Quaternion.Euler(variationData.planetRotation);
			var renderer = m_Planet.GetComponent<Renderer>();
			// The renderer gets a new Material built from its current one and the colors are set
			// on that copy.
			renderer.material = new Material(renderer.material);
			renderer.material.SetColor("_Color", variationData.planetColor);
			renderer.material.SetColor("_RimColor", variationData.planetRimColor);
		}
		if (m_PlanetClouds) 
		{
			var renderer = m_PlanetClouds.GetComponent<Renderer>();
			renderer.material = new Material(renderer.material);
			var shadeSat = 0.75f;
			// grey is a weighted brightness of the planet color, and each channel then moves 75%
			// of the way toward it before the result is doubled. For a planet color of (1, 0, 0):
			// grey is 0.3, the channels become 0.475, 0.225 and 0.225, and the applied color is
			// (0.95, 0.45, 0.45).
			var grey = 0.3f * variationData.planetColor.r + 0.6f * variationData.planetColor.g + 0.1f * variationData.planetColor.b;
			var r = variationData.planetColor.r + shadeSat * (grey-variationData.planetColor.r);
			var g = variationData.planetColor.g + shadeSat * (grey-variationData.planetColor.g);
			var b = variationData.planetColor.b + shadeSat * (grey-variationData.planetColor.b);
			var finalColor = new Color(r,g,b);
			renderer.material.SetColor("_Color", finalColor * 2f);
		}
		if (m_BackgroundSkybox)
		{
			// If no material exists at that path, Resources.Load returns null, and the skybox
			// material is set to null.
			m_BackgroundSkybox.material = Resources.Load("Materials/StarsBG" + variationData.skyboxMaterialIndex) as Material;
		}
		if (m_Atmosphere)
		{
			var renderer = m_Atmosphere.GetComponent<Renderer>();
			renderer.material = new Material(renderer.material);
			renderer.material.SetColor("_Color", variationData.atmosphereColor);
		}
		foreach(var nebula in m_Nebulae)
		{
			// Unassigned array slots are skipped one at a time, so one missing nebula does not
			// stop the others from being recolored.
			if (!nebula)
				continue;
			var renderer = nebula.GetComponent<Renderer>();
			renderer.material = new Material(renderer.material);
			renderer.material.SetColor("_Color", variationData.nebulaeColor);
		}
	}
}

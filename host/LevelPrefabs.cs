// The Level scene's prefabs and world objects, built the way the project's prefab and scene files
// hold them: the structures on the build bar, the space station with its parts, the asteroid, the
// six enemies, the shots, the shipyard fighter, the blank FX, the UI prefabs that GameUIManager
// spawns, and the opponent's base and laser defence. No game logic lives here.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// These layer indices are written to go.layer, while Targeting is given layer names such as Enemy
/// and Friendly, so the numbers have to be the indices those names stand for if turrets and enemies
/// are to find each other.
/// </summary>
public static class LevelPrefabs
{
	public const int LAYER_FRIENDLY = 8;
	public const int LAYER_ENEMY = 9;
	public const int LAYER_NEUTRAL = 10;
	public const int LAYER_PICKUP = 11;

	/// <summary>
	/// The shot prefabs the weapons fire.
	/// </summary>
	public class Shots
	{
		/// <summary>
		/// BuildShots fills these fields, and every builder that arms a weapon reads them, so a
		/// Shots passed in before BuildShots has run gives those weapons a null shot prefab.
		/// </summary>
		public GameObject m_Laser;
		public GameObject m_Missile;
		public GameObject m_Interceptor;
		public GameObject m_Rail;
		/// <summary>
		/// m_Beam holds a WeaponBeamController object; every other field holds a
		/// ProjectileController.
		/// </summary>
		public GameObject m_Beam;
		public GameObject m_FighterLaser;
		public GameObject m_EnemyLaser;
		public GameObject m_EnemyMissile;
	}

	////////////////////////////////////////////////////////////////////////////
	//// Scene-wide objects
	////////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////////
	//// Shots
	////////////////////////////////////////////////////////////////////////////

	public static Shots BuildShots()
	{
		// The two missiles are the only shots with acceleration (20 and 15) and the only ones with
		// no impact effect; the rail shot is the fastest at 90.
		Shots shots = new Shots();
		shots.m_Laser = Projectile("LaserShot", 40f, 0f, AudioManager.ManagedSFX.Laser1, ProjectileController.ImpactType.Laser);
		shots.m_Missile = Projectile("MissileShot", 25f, 20f, AudioManager.ManagedSFX.Missile1, ProjectileController.ImpactType.None);
		shots.m_Interceptor = Projectile("InterceptorShot", 50f, 0f, AudioManager.ManagedSFX.InterceptorTurret1, ProjectileController.ImpactType.Laser);
		shots.m_Rail = Projectile("RailShot", 90f, 0f, AudioManager.ManagedSFX.RailGun1, ProjectileController.ImpactType.Rail);
		shots.m_FighterLaser = Projectile("FighterLaserShot", 40f, 0f, AudioManager.ManagedSFX.Laser1, ProjectileController.ImpactType.Laser);
		shots.m_EnemyLaser = Projectile("EnemyLaserShot", 30f, 0f, AudioManager.ManagedSFX.EnemyLaser1, ProjectileController.ImpactType.Laser);
		shots.m_EnemyMissile = Projectile("EnemyMissileShot", 20f, 15f, AudioManager.ManagedSFX.EnemyMissile1, ProjectileController.ImpactType.None);

		// The beam: a line from the turret to its target, with a flare at each end.
		GameObject beam = SceneKit.Prefab("BeamShot");
		// The beam has no model or trail: its LineRenderer draws the line, and the flare size and
		// colour apply to the flares at its ends.
		beam.AddComponent<LineRenderer>();
		WeaponBeamController beamController = beam.AddComponent<WeaponBeamController>();
		beamController.m_SFXType = AudioManager.ManagedSFX.BeamTurret1;
		beamController.m_FlareSize = 1f;
		beamController.m_FlareColor = new Color(0.4f, 0.8f, 1f, 1f);
		shots.m_Beam = beam;
		return shots;
	}

	/// <summary>
	/// Each projectile is a prefab with a Model child, a Trail child holding a TrailRenderer, and a
	/// ProjectileController carrying speed, acceleration, sound and impact type.
	/// </summary>
	static GameObject Projectile(string name, float speed, float acceleration, AudioManager.ManagedSFX sfx, ProjectileController.ImpactType impact)
	{
		GameObject go = SceneKit.Prefab(name);
		Model(go.transform, name);
		GameObject trail = SceneKit.Obj("Trail", go.transform);
		trail.AddComponent<TrailRenderer>();
		ProjectileController projectile = go.AddComponent<ProjectileController>();
		projectile.m_Speed = speed;
		projectile.m_Acceleration = acceleration;
		projectile.m_SFXType = sfx;
		projectile.m_ImpactType = impact;
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// Structures
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// One prefab per structure type the build bar offers, in StructureType order.
	/// </summary>
	public static GameObject[] BuildStructurePrefabs(Shots shots, GameObject fighterPrefab, GameObject carrierPrefab)
	{
		// After the three crystal prices come health and then collider radius: the power node has
		// 80 health and radius 1.
		GameObject powerNode = Structure("PowerNode", StructureType.PowerNode, new int[] { 40, 40, 60 }, 80f, 1f, typeof(StructureController));
		// Role components such as PowerNode are added next to the StructureController, so one
		// object carries both.
		PowerNode node = powerNode.AddComponent<PowerNode>();
		node.m_MaxLinks = 4;
		node.m_Range = 15f;

		GameObject miner = Structure("Miner", StructureType.Miner, new int[] { 100, 80, 120 }, 100f, 1f, typeof(StructureController));
		Miner minerPart = miner.AddComponent<Miner>();
		minerPart.m_MiningRange = 8f;

		// After health, Turret takes range, shot, damage, fire rate and splash range: the laser
		// turret reaches 12, deals 5 at rate 1.5 and has no splash.
		GameObject laser = Turret("LaserTurret", StructureType.LaserTurret, new int[] { 100, 100, 150 }, 120f, 12f, shots.m_Laser, 5f, 1.5f, 0f);
		// The missile turret is the only turret with a damage range (3), which makes Turret set
		// splash layers for it.
		GameObject missile = Turret("MissileTurret", StructureType.MissileTurret, new int[] { 200, 150, 250 }, 140f, 16f, shots.m_Missile, 12f, 0.5f, 3f);
		GameObject interceptor = Turret("InterceptorTurret", StructureType.InterceptorTurret, new int[] { 150, 120, 200 }, 120f, 10f, shots.m_Interceptor, 3f, 4f, 0f);

		GameObject generator = Structure("PowerGenerator", StructureType.PowerGenerator, new int[] { 150, 120, 200 }, 120f, 1.2f, typeof(StructureController));
		PowerGenerator generatorPart = generator.AddComponent<PowerGenerator>();
		generatorPart.m_PowerGenSpeed = 2f;
		generatorPart.m_PowerMax = 50f;
		// Built generators start with StartPowerCoef 0, the station with 1.
		generatorPart.m_StartPowerCoef = 0f;

		GameObject repair = Structure("RepairStation", StructureType.RepairStation, new int[] { 200, 150, 250 }, 120f, 1.2f, typeof(StructureController));

		// The shipyard passes StructureShipyardController as its controller type, so Structure
		// adds that class and GetComponent finds it; fighterPrefab has to be built before this
		// call.
		GameObject shipyard = Structure("Shipyard", StructureType.Shipyard, new int[] { 300, 200, 300 }, 200f, 1.5f, typeof(StructureShipyardController));
		StructureShipyardController shipyardController = shipyard.GetComponent<StructureShipyardController>();
		shipyardController.m_FighterPrefab = fighterPrefab;
		shipyardController.m_FighterCrystalPrice = 40;

		GameObject radar = Structure("Radar", StructureType.Radar, new int[] { 150, 100, 150 }, 100f, 1f, typeof(StructureController));
		GameObject rail = Turret("RailgunTurret", StructureType.RailgunTurret, new int[] { 300, 200, 300 }, 150f, 20f, shots.m_Rail, 25f, 0.4f, 0f);

		GameObject refinery = Structure("Refinery", StructureType.Refinery, new int[] { 250, 150, 250 }, 150f, 1.5f, typeof(StructureController));
		Refinery refineryPart = refinery.AddComponent<Refinery>();
		refineryPart.m_MaxCarriers = 2;
		// The refinery and the station share the same carrierPrefab, each allowing two carriers.
		refineryPart.m_CarrierPrefab = carrierPrefab;

		GameObject beam = Turret("BeamTurret", StructureType.BeamTurret, new int[] { 250, 200, 300 }, 140f, 10f, shots.m_Beam, 10f, 0.8f, 0f);
		// The Weapon lives on the turret's Turret child, so GetComponentInChildren is needed here
		// instead of GetComponent.
		beam.GetComponentInChildren<Weapon>().m_ShotLifetime = 1f;

		// Callers index this array by position, so the order has to stay in step with
		// StructureType; BuildStructureIcons keeps the same order.
		return new GameObject[] { powerNode, miner, laser, missile, interceptor, generator, repair, shipyard, radar, rail, refinery, beam };
	}

	/// <summary>
	/// The build bar's icons, one per structure prefab.
	/// </summary>
	public static Sprite[] BuildStructureIcons(GameObject[] structures)
	{
		// Icons are found by the sprite name icon_ plus the prefab name, such as icon_LaserTurret,
		// so icons[i] belongs to structures[i].
		Sprite[] icons = new Sprite[structures.Length];
		for (int i = 0; i < structures.Length; i++)
		{
			icons[i] = SceneKit.Sprite("icon_" + structures[i].name);
		}
		return icons;
	}

	/// <summary>
	/// Puts the object on the friendly layer and adds a Model child, the controller of the given
	/// type, a Selection child, Health and a SphereCollider; controllerType has to be
	/// StructureController or a subclass, or the cast fails.
	/// </summary>
	static GameObject Structure(string name, StructureType type, int[] prices, float health, float radius, Type controllerType)
	{
		GameObject go = SceneKit.Prefab(name);
		go.layer = LAYER_FRIENDLY;
		Model(go.transform, name);
		StructureController controller = (StructureController)go.AddComponent(controllerType);
		controller.m_StructureType = type;
		controller.m_DisplayName = name;
		controller.m_UpgradeCrystalPrices = prices;
		controller.m_SelectionObject = Selection(go.transform);
		Health h = go.AddComponent<Health>();
		h.m_HealthMax = health;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = radius;
		return go;
	}

	static GameObject Turret(string name, StructureType type, int[] prices, float health, float range, GameObject shot, float damage, float fireRate, float damageRange)
	{
		// Turrets always get collider radius 1, whatever their type.
		GameObject go = Structure(name, type, prices, health, 1f, typeof(StructureController));
		Targeting targeting = go.AddComponent<Targeting>();
		targeting.m_TargetLayers = new string[] { "Enemy" };
		targeting.m_Range = range;
		// The Weapon goes on a child named Turret, so shots start from that child, raised 0.5 by
		// m_MuzzleOffset.
		Weapon weapon = SceneKit.Obj("Turret", go.transform).AddComponent<Weapon>();
		weapon.m_ShotPrefab = shot;
		weapon.m_ShotDamage = damage;
		weapon.m_FireRate = fireRate;
		weapon.m_DamageRange = damageRange;
		// Splash layers are set only for a positive damage range; with 0 the field keeps the
		// Weapon's own value.
		if (damageRange > 0f)
		{
			weapon.m_DamageRangeLayers = new string[] { "Enemy" };
		}
		weapon.m_MuzzleOffset = new Vector3(0f, 0.5f, 0f);
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// The station, outposts, asteroid, carrier, fighter
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The player's space station, named SpaceStation, at the centre: its health, power, refinery,
	/// power node, targeting and two weapons.
	/// </summary>
	public static GameObject BuildStation(Shots shots, GameObject carrierPrefab)
	{
		// The station is a scene object placed at the world origin, not a prefab, and stacks
		// health, power, refinery, power node, targeting and two weapons on one object.
		GameObject go = SceneKit.Obj("SpaceStation");
		go.layer = LAYER_FRIENDLY;
		go.transform.position = Vector3.zero;
		Model(go.transform, "SpaceStation");

		StructureSpaceStationController station = go.AddComponent<StructureSpaceStationController>();
		station.m_StructureType = StructureType.SpaceStation;
		station.m_DisplayName = "SpaceStation";
		// The station's price array has the single entry 0, where built structures have three
		// prices.
		station.m_UpgradeCrystalPrices = new int[] { 0 };
		station.m_SelectionObject = Selection(go.transform);

		Health health = go.AddComponent<Health>();
		health.m_HealthMax = 1000f;
		health.m_BarOffset = 4f;

		PowerGenerator power = go.AddComponent<PowerGenerator>();
		power.m_PowerGenSpeed = 2f;
		power.m_PowerMax = 100f;
		// The station starts full (StartPowerCoef 1) with a maximum of 100.
		power.m_StartPowerCoef = 1f;

		Refinery refinery = go.AddComponent<Refinery>();
		refinery.m_MaxCarriers = 2;
		refinery.m_CarrierPrefab = carrierPrefab;

		PowerNode node = go.AddComponent<PowerNode>();
		// Six links, against four on a power node, over the same range of 15.
		node.m_MaxLinks = 6;
		node.m_Range = 15f;

		Targeting targeting = go.AddComponent<Targeting>();
		targeting.m_TargetLayers = new string[] { "Enemy" };
		targeting.m_Range = 15f;

		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 3f;

		DeathSequence death = go.AddComponent<DeathSequence>();
		death.m_Duration = 2f;

		UIOffscreenIndicator indicator = go.AddComponent<UIOffscreenIndicator>();
		indicator.m_Color = Color.green;

		// The two weapons sit on child objects at mirrored offsets, both firing the laser shot.
		StationWeapon("Weapon1", go.transform, shots.m_Laser, new Vector3(-2f, 1f, 0f));
		StationWeapon("Weapon2", go.transform, shots.m_Laser, new Vector3(2f, -1f, 0f));
		return go;
	}

	/// <summary>
	/// Station weapons deal 5 at rate 1.5, like the laser turret, and get no damage range.
	/// </summary>
	static void StationWeapon(string name, Transform station, GameObject shot, Vector3 localPos)
	{
		GameObject go = SceneKit.Obj(name, station);
		go.transform.localPosition = localPos;
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.m_ShotPrefab = shot;
		weapon.m_ShotDamage = 5f;
		weapon.m_FireRate = 1.5f;
	}

	/// <summary>
	/// A friendly outpost: it can fire its EMP and be lost.
	/// </summary>
	public static GameObject Outpost()
	{
		// The outpost is a scene object whose position is not set here.
		GameObject go = SceneKit.Obj("FriendlyOutpost");
		go.layer = LAYER_FRIENDLY;
		Model(go.transform, "FriendlyOutpost");
		// FriendlyOutpostController is its only behaviour component; it has no Targeting or
		// Weapon.
		go.AddComponent<FriendlyOutpostController>();
		Health health = go.AddComponent<Health>();
		health.m_HealthMax = 300f;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 2f;
		UIOffscreenIndicator indicator = go.AddComponent<UIOffscreenIndicator>();
		indicator.m_Color = Color.cyan;
		return go;
	}

	/// <summary>
	/// The asteroid AsteroidManager places: its crystal store, on the Neutral layer.
	/// </summary>
	public static GameObject BuildAsteroidPrefab()
	{
		// The asteroid is on the Neutral layer, which is in no Targeting list built in this class,
		// so no turret or enemy built here aims at it.
		GameObject go = SceneKit.Prefab("Asteroid");
		go.layer = LAYER_NEUTRAL;
		Model(go.transform, "Asteroid");
		go.AddComponent<CrystalStore>();
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 0.5f;
		return go;
	}

	public static GameObject BuildCarrierPrefab()
	{
		// The carrier gets no layer, collider or health.
		GameObject go = SceneKit.Prefab("CrystalCarrier");
		Model(go.transform, "CrystalCarrier");
		go.AddComponent<CrystalCarrier>();
		return go;
	}

	/// <summary>
	/// The shipyard's fighter: a friendly unit with its targeting and laser.
	/// </summary>
	public static GameObject BuildFighterPrefab(Shots shots)
	{
		// The fighter's Weapon sits on its root, unlike turrets, and its Rigidbody has gravity off
		// and drag 2.
		GameObject go = SceneKit.Prefab("Fighter");
		go.layer = LAYER_FRIENDLY;
		Model(go.transform, "Fighter");
		go.AddComponent<FighterController>();
		Health health = go.AddComponent<Health>();
		health.m_HealthMax = 30f;
		health.m_BarOffset = 1f;
		Targeting targeting = go.AddComponent<Targeting>();
		targeting.m_TargetLayers = new string[] { "Enemy" };
		targeting.m_Range = 8f;
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.m_ShotPrefab = shots.m_FighterLaser;
		weapon.m_ShotDamage = 2f;
		weapon.m_FireRate = 2f;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 0.5f;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.drag = 2f;
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// Enemies
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The six enemy prefabs, indexed by EnemyType (index 0, Unknown, stays empty). Their names
	/// are what the incoming-wave alert reads.
	/// </summary>
	public static GameObject[] BuildEnemyPrefabs(Shots shots)
	{
		// Seven slots let callers index directly by (int)EnemyType; slot 0 is left null, so a
		// lookup for Unknown returns null.
		GameObject[] enemies = new GameObject[7];
		// After the type come health, speed, attack range, radius, shot, damage, fire rate and the
		// death sequence flag: the fighter has 20 health, speed 5 and attack range 6.
		enemies[(int)EnemyType.Fighter] = Enemy("EnemyFighter", EnemyType.Fighter, 20f, 5f, 6f, 0.6f, shots.m_EnemyLaser, 2f, 1f, false);
		enemies[(int)EnemyType.Frigate] = Enemy("EnemyFrigate", EnemyType.Frigate, 60f, 3.5f, 8f, 1f, shots.m_EnemyLaser, 4f, 0.8f, false);
		// Only the destroyer, battleship and mothership pass true and get a DeathSequence.
		enemies[(int)EnemyType.Destroyer] = Enemy("EnemyDestroyer", EnemyType.Destroyer, 150f, 2.5f, 10f, 1.5f, shots.m_EnemyMissile, 8f, 0.6f, true);
		enemies[(int)EnemyType.StealthFighter] = Enemy("EnemyStealthFighter", EnemyType.StealthFighter, 30f, 6f, 6f, 0.6f, shots.m_EnemyLaser, 3f, 1f, false);
		enemies[(int)EnemyType.BattleShip] = Enemy("EnemyBattleship", EnemyType.BattleShip, 400f, 1.5f, 12f, 2.5f, shots.m_EnemyMissile, 15f, 0.5f, true);
		enemies[(int)EnemyType.MotherShip] = Enemy("EnemyMothership", EnemyType.MotherShip, 1000f, 1f, 14f, 4f, shots.m_EnemyMissile, 25f, 0.5f, true);
		return enemies;
	}

	public static Sprite[] BuildEnemyIcons()
	{
		return new Sprite[]
		{
			SceneKit.Sprite("icon_EnemyFighter"),
			SceneKit.Sprite("icon_EnemyDestroyer"),
			SceneKit.Sprite("icon_EnemyFrigate"),
			SceneKit.Sprite("icon_EnemyBattleship"),
			SceneKit.Sprite("icon_EnemyMothership"),
		};
	}

	/// <summary>
	/// Two values are derived: the health bar offset is radius + 1 and the targeting range is
	/// attack range + 3, so the destroyer (radius 1.5, attack range 10) gets offset 2.5 and
	/// targeting range 13.
	/// </summary>
	static GameObject Enemy(string name, EnemyType type, float health, float speed, float attackRange, float radius, GameObject shot, float damage, float fireRate, bool bDeathSequence)
	{
		GameObject go = SceneKit.Prefab(name);
		go.layer = LAYER_ENEMY;
		Model(go.transform, name);
		EnemyController controller = go.AddComponent<EnemyController>();
		controller.m_EnemyType = type;
		controller.m_Speed = speed;
		controller.m_AttackRange = attackRange;
		Health h = go.AddComponent<Health>();
		h.m_HealthMax = health;
		h.m_BarOffset = radius + 1f;
		Targeting targeting = go.AddComponent<Targeting>();
		// Enemies look only for the Friendly layer.
		targeting.m_TargetLayers = new string[] { "Friendly" };
		targeting.m_Range = attackRange + 3f;
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.m_ShotPrefab = shot;
		weapon.m_ShotDamage = damage;
		weapon.m_FireRate = fireRate;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = radius;
		Rigidbody body = go.AddComponent<Rigidbody>();
		// Gravity is off and both drags are 2, so a pushed ship slows down by itself.
		body.useGravity = false;
		body.drag = 2f;
		body.angularDrag = 2f;
		if (bDeathSequence)
		{
			go.AddComponent<DeathSequence>();
		}
		UIOffscreenIndicator indicator = go.AddComponent<UIOffscreenIndicator>();
		indicator.m_Color = Color.red;
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// Online opponent
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The sector owner's base: an enemy object to destroy.
	/// </summary>
	public static GameObject BuildOpponentBasePrefab()
	{
		// The base has no Targeting or Weapon: it has 600 health, radius 3 and a red indicator,
		// and only takes damage.
		GameObject go = SceneKit.Prefab("OpponentBase");
		go.layer = LAYER_ENEMY;
		Model(go.transform, "OpponentBase");
		go.AddComponent<ObjectController>();
		Health health = go.AddComponent<Health>();
		health.m_HealthMax = 600f;
		health.m_BarOffset = 4f;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 3f;
		UIOffscreenIndicator indicator = go.AddComponent<UIOffscreenIndicator>();
		indicator.m_Color = Color.red;
		return go;
	}

	/// <summary>
	/// One of the owner's laser defences: it shoots friendly objects in range.
	/// </summary>
	public static GameObject BuildOpponentLaserDefensePrefab(Shots shots)
	{
		// The defence fires the enemy laser at the Friendly layer within 12, dealing 4 at rate 1.
		GameObject go = SceneKit.Prefab("OpponentLaserDefense");
		go.layer = LAYER_ENEMY;
		Model(go.transform, "OpponentLaserDefense");
		go.AddComponent<ObjectController>();
		Health health = go.AddComponent<Health>();
		health.m_HealthMax = 150f;
		Targeting targeting = go.AddComponent<Targeting>();
		targeting.m_TargetLayers = new string[] { "Friendly" };
		targeting.m_Range = 12f;
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.m_ShotPrefab = shots.m_EnemyLaser;
		weapon.m_ShotDamage = 4f;
		weapon.m_FireRate = 1f;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 1f;
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// FX
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Fills every FX slot of the FXManager with a blank prefab (with the components the code
	/// looks up on it).
	/// </summary>
	public static void FillFX(FXManager fx)
	{
		// Every slot is given an object, even when it holds only a Model, so this method leaves no
		// FX field on the manager null; the prefabs that need behaviour are built further down.
		fx.m_ExplosionPrefab = BlankFX("Explosion");
		fx.m_ExplosionSmallPrefab = BlankFX("ExplosionSmall");
		fx.m_SmokeTrailPrefab = BlankFX("SmokeTrail");
		fx.m_SmokePlumePrefab = BlankFX("SmokePlume");
		fx.m_EMPStunPrefab = BlankFX("EMPStun");
		fx.m_PowerBoostPrefab = BlankFX("PowerBoost");
		fx.m_CloakPrefab = BlankFX("Cloak");
		fx.m_WarpPrefab = BlankFX("Warp");
		fx.m_WarpStationPrefab = BlankFX("WarpStation");
		// The space gem slot gets a real Pickup from its own builder, not a blank.
		fx.m_SpaceGemPickupPrefab = BuildSpaceGemPickupPrefab();
		fx.m_CantPlacePrefab = BlankFX("CantPlace");
		fx.m_HealPrefab = BlankFX("Heal");
		fx.m_BuildPrefab = BlankFX("Build");
		fx.m_LaserImpactPrefab = BlankFX("LaserImpact");
		fx.m_StructureStatusPrefab = BlankFX("StructureStatus");
		fx.m_StructureInvincibilityFXPrefab = BlankFX("StructureInvincibility");
		fx.m_RadarPingPrefab = BlankFX("RadarPing");

		// The EMP and Nova prefabs use Model materials named EMPShockwave and NovaShockwave,
		// unlike their prefab names.
		GameObject emp = SceneKit.Prefab("EMP");
		Model(emp.transform, "EMPShockwave");
		emp.AddComponent<WeaponEMPController>();
		fx.m_EMPPrefab = emp;

		GameObject nova = SceneKit.Prefab("Nova");
		Model(nova.transform, "NovaShockwave");
		nova.AddComponent<WeaponNovaController>();
		fx.m_NovaPrefab = nova;

		// Rail impact, flare and muzzle flash start from BlankFX and then get the FX component for
		// their effect.
		GameObject rail = BlankFX("RailImpact");
		rail.AddComponent<RailImpactFX>();
		fx.m_RailImpactPrefab = rail;

		GameObject flare = BlankFX("Flare");
		flare.AddComponent<FlareFX>();
		fx.m_FlarePrefab = flare;

		GameObject muzzle = BlankFX("MuzzleFlash");
		muzzle.AddComponent<MuzzleFlashFX>();
		fx.m_MuzzleFlashFXPrefab = muzzle;

		// The audio FX prefabs have no Model, only an AudioSource.
		fx.m_StructureBuildAudioFXPrefab = AudioFX("StructureBuildAudio");
		fx.m_StructureActiveAudioFXPrefab = AudioFX("StructureActiveAudio");
	}

	/// <summary>
	/// The space gem an enemy may drop: a Pickup on the Pickup layer.
	/// </summary>
	static GameObject BuildSpaceGemPickupPrefab()
	{
		// The gem sits on the Pickup layer, grants 1 space gem and has a collider of radius 1.
		GameObject go = SceneKit.Prefab("SpaceGemPickup");
		go.layer = LAYER_PICKUP;
		Model(go.transform, "SpaceGem");
		Pickup pickup = go.AddComponent<Pickup>();
		pickup.m_SpaceGems = 1;
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 1f;
		return go;
	}

	/// <summary>
	/// The prefab and its Model material share one name.
	/// </summary>
	static GameObject BlankFX(string name)
	{
		GameObject go = SceneKit.Prefab(name);
		Model(go.transform, name);
		return go;
	}

	static GameObject AudioFX(string name)
	{
		GameObject go = SceneKit.Prefab(name);
		AudioSource source = go.AddComponent<AudioSource>();
		// With playOnAwake set, each copy plays its clip as soon as it is created.
		source.playOnAwake = true;
		source.clip = new AudioClip(name, 1f);
		return go;
	}

	/// <summary>
	/// A placeholder clip for each managed sound, in ManagedSFX order.
	/// </summary>
	public static AudioClip[] BuildManagedSFXClips()
	{
		// One clip per ManagedSFX value below Max, named by ToString, so clips[(int)sfx] belongs
		// to sfx; a number with no enum value gets the number as its name.
		AudioClip[] clips = new AudioClip[(int)AudioManager.ManagedSFX.Max];
		for (int i = 0; i < clips.Length; i++)
		{
			clips[i] = new AudioClip(((AudioManager.ManagedSFX)i).ToString(), 1f);
		}
		return clips;
	}

	////////////////////////////////////////////////////////////////////////////
	//// UI prefabs
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The build bar button (named BuildButton: GameUIManager names each copy BuildButton + index).
	/// </summary>
	public static GameObject BuildBuildButtonPrefab()
	{
		GameObject go = SceneKit.Prefab("BuildButton", true);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		go.AddComponent<EventTrigger>();
		go.AddComponent<ToolTip>();
		UIBuildButton build = go.AddComponent<UIBuildButton>();
		build.m_Button = button;
		// The button is a point on the bar's left edge (InitBuildButtons moves it along); its
		// parts stand around that point.
		RectTransform rect = go.GetComponent<RectTransform>();
		// Anchoring at the left middle means the position set on the button counts from the bar's
		// left edge.
		rect.anchorMin = new Vector2(0f, 0.5f);
		rect.anchorMax = new Vector2(0f, 0.5f);
		// The size is set before the Place calls below because Place reads this 60 by 60 rect as
		// the space its parts are placed in.
		rect.sizeDelta = new Vector2(60f, 60f);
		build.m_Highlight = SceneKit.Image("Highlight", go.transform, "ui_buildHighlight").gameObject;
		Place(build.m_Highlight, Center, Vector2.zero, new Vector2(64f, 64f));
		build.m_Icon = SceneKit.Image("Icon", go.transform);
		Place(build.m_Icon.gameObject, Center, Vector2.zero, new Vector2(60f, 60f));
		build.m_IconAnimator = build.m_Icon.gameObject.AddComponent<Animator>();
		build.m_ItemName = SceneKit.Text("ItemName", go.transform);
		// With a centre pivot, ParentRect gives (-30, -30, 60, 60), so ItemName's centre lands at
		// x = -30 + 30 + 0 + 0 = 0 and y = -30 + 30 + 24 + 0 = 24; Price mirrors it at -24.
		Place(build.m_ItemName.gameObject, Center, new Vector2(0f, 24f), new Vector2(64f, 14f));
		build.m_Price = SceneKit.Text("Price", go.transform);
		Place(build.m_Price.gameObject, Center, new Vector2(0f, -24f), new Vector2(64f, 14f));
		build.m_DragAnim = SceneKit.Image("DragAnim", go.transform, "ui_dragHint").gameObject;
		Place(build.m_DragAnim, Center, new Vector2(0f, 40f), new Vector2(64f, 64f));
		return go;
	}

	/// <summary>
	/// The offscreen indicator arrow.
	/// </summary>
	public static GameObject BuildUIArrowPrefab()
	{
		GameObject go = SceneKit.Prefab("UIArrow", true);
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(30f, 30f);
		Image image = go.AddComponent<Image>();
		image.sprite = SceneKit.Sprite("ui_arrow");
		// Turning raycastTarget off keeps the arrow from catching clicks meant for the UI beneath
		// it.
		image.raycastTarget = false;
		return go;
	}

	/// <summary>
	/// A floating bar with its background and foreground (and, for power, its icons).
	/// </summary>
	public static GameObject BuildUIBarPrefab(string name, bool bPowerIcons)
	{
		GameObject go = SceneKit.Prefab(name, true);
		RectTransform rect = go.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(40f, 6f);
		SceneKit.Image("BarBackground", go.transform, "ui_barBackground");
		Image fg = SceneKit.Image("BarForeground", go.transform, "ui_barForeground");
		// Filled lets the image's fill amount show the bar's value.
		fg.type = Image.Type.Filled;
		if (bPowerIcons)
		{
			SceneKit.Image("powerIcon", go.transform, "ui_powerIcon", false);
			SceneKit.Image("statusCharge", go.transform, "ui_statusCharge", false);
			SceneKit.Image("statusDrain", go.transform, "ui_statusDrain", false);
		}
		// FillRest runs once every child exists and stretches each child still at the default rect
		// over the whole 40 by 6 bar.
		FillRest(go.transform);
		// World overlay bars never take the pointer.
		foreach (Image image in go.GetComponentsInChildren<Image>(true))
		{
			image.raycastTarget = false;
		}
		return go;
	}

	////////////////////////////////////////////////////////////////////////////
	//// Layout
	////////////////////////////////////////////////////////////////////////////

	public static readonly Vector2 Center = new Vector2(0.5f, 0.5f);

	/// <summary>
	/// Pins the UI object to a point of its parent ((0, 1) is the top left corner, (0.5, 0.5) the
	/// centre), with its own matching corner pos away from it, with that size.
	/// </summary>
	public static RectTransform Place(GameObject go, Vector2 anchor, Vector2 pos, Vector2 size)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		// The parent rect is read first, as Place sets only this object's anchors, pivot and size
		// and not its parent's.
		Rect parent = ParentRect(go.transform);
		rect.anchorMin = anchor;
		rect.anchorMax = anchor;
		rect.pivot = Center;
		rect.sizeDelta = size;
		// The position adds the anchor point in the parent's rect, the offset, and half the size
		// toward the centre. On a 1920 by 1080 canvas, anchor (0, 1), pos (10, -10) and size (100,
		// 50) give x = -960 + 0 + 10 + 50 = -900 and y = -540 + 1080 - 10 - 25 = 505, putting the
		// top left corner 10 right of and 10 below the screen's corner.
		rect.localPosition = new Vector3(
			parent.xMin + anchor.x * parent.width + pos.x + size.x * (0.5f - anchor.x),
			parent.yMin + anchor.y * parent.height + pos.y + size.y * (0.5f - anchor.y),
			0f);
		return rect;
	}

	/// <summary>
	/// The parent's rect in its own space: the whole screen for a canvas.
	/// </summary>
	static Rect ParentRect(Transform t)
	{
		Transform parent = t.parent;
		// With no parent or a Canvas parent, the rect is screen-sized and centred on the origin,
		// using Screen's size at the moment of the call: 1920 by 1080 gives (-960, -540, 1920,
		// 1080).
		if (parent == null || parent.GetComponent<Canvas>() != null)
		{
			return new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
		}
		RectTransform rect = parent.GetComponent<RectTransform>();
		if (rect == null)
		{
			// A parent without a RectTransform gives a zero rect at the origin, so Place then
			// positions by anchor, pos and size alone.
			return new Rect(0f, 0f, 0f, 0f);
		}
		Vector2 size = rect.sizeDelta;
		// For a stretched parent, the anchored share of its own parent's rect is added to
		// sizeDelta, recursing up to a canvas: anchors 0 to 1 with sizeDelta 0 under a 1920 by
		// 1080 canvas give 1920 by 1080.
		if (rect.anchorMin != rect.anchorMax)
		{
			// Stretched: its own size comes from its parent's.
			Rect outer = ParentRect(parent);
			size += new Vector2(outer.width * (rect.anchorMax.x - rect.anchorMin.x), outer.height * (rect.anchorMax.y - rect.anchorMin.y));
		}
		// The rect is laid around the parent's pivot, which is its local origin: a centre pivot on
		// 60 by 60 gives (-30, -30, 60, 60).
		return new Rect(-rect.pivot.x * size.x, -rect.pivot.y * size.y, size.x, size.y);
	}

	/// <summary>
	/// Anchors the UI object to fill its parent.
	/// </summary>
	public static void Stretch(GameObject go)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.pivot = Center;
		// A zero sizeDelta with anchors 0 to 1 makes the rect exactly the size of its parent.
		rect.sizeDelta = Vector2.zero;
		rect.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Every UI object below t that was not placed fills its parent, so each panel's parts stay
	/// inside the panel.
	/// </summary>
	public static void FillRest(Transform t)
	{
		foreach (Transform child in t)
		{
			RectTransform rect = child.GetComponent<RectTransform>();
			// The test picks children still at the default rect (centre anchors, zero local
			// position, 100 by 100), so anything moved by Place or resized is left alone, while a
			// child placed at the centre on purpose with size 100 by 100 would be stretched too.
			if (rect != null && rect.anchorMin == Center && rect.anchorMax == Center
				&& rect.localPosition == Vector3.zero && rect.sizeDelta == new Vector2(100f, 100f))
			{
				Stretch(child.gameObject);
			}
			// The recursion runs for every child, stretched or not, so the whole tree below t is
			// covered.
			FillRest(child);
		}
	}

	////////////////////////////////////////////////////////////////////////////
	//// Helpers
	////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A blank model standing where the art stood: a mesh renderer with a placeholder material.
	/// </summary>
	public static GameObject Model(Transform parent, string name)
	{
		// Adds a child named Model with a MeshRenderer whose material is named after name.
		GameObject go = SceneKit.Obj("Model", parent);
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = PlaceholderMaterial(name);
		return go;
	}

	public static Material PlaceholderMaterial(string name)
	{
		// Only the name is set on the material.
		Material material = new Material();
		material.name = name;
		return material;
	}

	/// <summary>
	/// The selection ring shown while the player has the object selected.
	/// </summary>
	static GameObject Selection(Transform parent)
	{
		// The structure builders store this child in m_SelectionObject.
		GameObject go = SceneKit.Obj("Selection", parent);
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = PlaceholderMaterial("SelectionRing");
		return go;
	}
}

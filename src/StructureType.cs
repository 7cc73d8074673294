/// <summary>
/// One value per row of GlobalDefines.STRUCTURE_PERSISTENT_UPGRADES, in the same order. Unknown is no structure.
/// </summary>
public enum StructureType
{
	Unknown,
	SpaceStation,
	PowerNode,
	Miner,
	LaserTurret,
	MissileTurret,
	InterceptorTurret,
	PowerGenerator,
	RepairStation,
	Shipyard,
	Radar,
	RailgunTurret,
	Refinery,
	BeamTurret,
}

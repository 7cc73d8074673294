/// <summary>
/// One value per row of GlobalDefines.STATION_ABILITY_PERSISTENT_UPGRADES. Unknown is no ability.
/// </summary>
public enum StationAbilityType
{
	Unknown,
	EMP,
	Nova,
}

/// <summary>
/// Indexes ENEMY_MANAGER_SPAWN_QUANTITY, ENEMY_MANAGER_MIN_WAVE and ENDLESS_REWARDS_BUCKS_ENEMY_KILLS_MULTI. Unknown, 0, is never spawned.
/// </summary>
public enum EnemyType
{
	Unknown,
	Fighter,
	Frigate,
	Destroyer,
	StealthFighter,
	BattleShip,
	MotherShip,
}

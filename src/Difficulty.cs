/// <summary>
/// Difficulty, 0 to 3. It indexes DIFFICULTY_ENEMY_HEALTH_MULTI and DIFFICULTY_REWARD_BUCKS_BONUS.
/// </summary>
public enum Difficulty
{
	Easy,
	Normal,
	Veteran,
	Elite,
}

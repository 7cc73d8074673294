/// <summary>
/// Indexes DAILY_QUEST_TARGET and DAILY_QUEST_REWARD. None, 0, is an empty slot.
/// </summary>
[System.Serializable]
public enum DailyQuestType
{
	None,
	EnemyKills,
	FighterKills,
	DestroyerKills,
	BuildStructures,
	BuildLaserTurrets,
	BuildMiners,
	UpgradeStructures,
	StructuresDestroyed,
	EMPStunEnemies,
	MineAsteroids,
	PlayEndlessGames,
	CompleteCampaignGames,
	BuildFriendlyFighters,
	FriendlyFightersDestroyed,
}

/// <summary>
/// Indexes TIMED_REWARD_WEIGHT, TIMED_REWARD_GEMS and TIMED_REWARD_BUCKS.
/// </summary>
public enum TimedRewardType
{
	Gems1,
	Gems2,
	Gems5,
	Gems20,
	Bucks10,
	Bucks50,
	Bucks100,
	Gems1Bucks10,
	Gems5Bucks50,
	Gems10Bucks80,
}

/// <summary>
/// The units that friendly structures build.
/// </summary>
public enum FriendlyUnitType
{
	Fighter,
}

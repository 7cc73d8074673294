/// <summary>
/// The kind of level being played. Every mode but Online is single-player.
/// </summary>
public enum GameMode
{
	Campaign,
	Endless,
	Protect,
	Online,
}

using UnityEngine;

/// <summary>
/// One online sector: its name, the crystal it holds, its owner and the owner's laser defence
/// positions on the z = 0 plane.
/// </summary>
public class SectorData
{
	public string		name = string.Empty;
	public int			crystalCurrent = 0;
	public string		ownerPlayerID = string.Empty;
	public Vector2[]	opponentLaserDefenses = null;
}

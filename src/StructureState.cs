/// <summary>
/// The stages of a structure: dragged as a preview, being built with power, then working.
/// </summary>
public enum StructureState
{
	Placing,
	Building,
	Normal,
}

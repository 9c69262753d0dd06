/// <summary>
/// Kinds of ship cell. count comes after the five kinds, so its value is 5.
/// </summary>
public enum CellType
{
	outerSpace,
	floor,
	wall,
	door,
	exit,
	count,
}

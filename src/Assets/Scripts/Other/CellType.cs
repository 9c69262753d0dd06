public enum CellType
{
	floor,
	wall,
	door,
	outerSpace,
	exit,
	count,
}

/// <summary>
/// Six usable items, then None with value 6 and Count with value 7.
/// </summary>
public enum Item
{
	Knife,
	Bomb,
	Teleport,
	Hourglass,
	Freeze,
	Possession,
	None,
	Count,
}

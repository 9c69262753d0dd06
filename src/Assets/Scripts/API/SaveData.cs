// serializable classes

public class MetaJson
{
	public MetaJson () {}
	
	/// <summary>
	/// Read and written as a double, e.g. 1.0.
	/// </summary>
	public double version { get; set; }
}

/// <summary>
/// Holds the board size and contents; Tiles is a flat string array and Actors an array of
/// ActorInfo, with no length check against Width and Height here.
/// </summary>
public class WorldModelJson
{
	public WorldModelJson() {}
	
	public int Width {
		get; set;
	}
	
	public int Height {
		get; set;
	}
	
	public ActorInfo[] Actors {
		get; set;
	}
	
	public string[] Tiles {
		get; set;
	}
}

public class WorldStateManagerJson
{
	public WorldStateManagerJson() {}
	
	public int RegionX {
		get; set;
	}
	
	public int RegionY
	{
		get;
		set;
	}

	public int RegionPlayerStartX
	{
		get;
		set;
	}
	
	public int RegionPlayerStartY
	{
		get;
		set;
	}

	public int Depth {
		get;
		set;
	}

	public int ThreatLevel {
		get;
		set;
	}
	
	public string Biome {
		get; set;
	}
}

/// <summary>
/// Being a struct, a default instance has a null Name and a Count of zero.
/// </summary>
public struct PlayerInventoryItemJson
{
	public PlayerInventoryItemJson(string name, int count)
	{
		Name = name;
		Count = count;
	}
	
	public string Name { get; set; }
	public int Count { get; set; }
}

public class PlayerJson
{
	public PlayerJson() {}

	public int X { get; set; }
	public int Y { get; set; }
	
	public int Health { get; set; }
	public int MaxHealth { get; set; }
	public int Mana { get; set; }
	public int MaxMana { get; set; }
}

/// <summary>
/// Root of a save; the constructor assigns none of the sections, so each stays null until set.
/// </summary>
public class SaveData1
{
	public SaveData1() {}
	
	public MetaJson meta { get; set; }
	public PlayerJson Player { get; set; }
	public WorldModelJson WorldModel { get; set; }
	public WorldStateManagerJson WorldStateManager { get; set; }
}

// a list of attack shapes
public static class AttackShapes {
	
	/// <summary>
	/// The first two arguments vary from entry to entry, while the rest are the same in this array
	/// and in most of the others. The fields are readonly, but the array elements can still be
	/// changed, and a change is seen by every user of the shape.
	/// </summary>
	public static readonly AttackTarget[] Spear = new AttackTarget[] {
		new AttackTarget(0, 1, 0,2,null,DamageType.Physical,1),		// up one
		new AttackTarget(0, 2, 0,2,null,DamageType.Physical,1),		// up two
	};

	/// <summary>
	/// Eight entries cover every pair from -1 to 1 in both coordinates except (0,0).
	/// </summary>
	public static readonly AttackTarget[] MorningStar = new AttackTarget[] {
		new AttackTarget(-1, 1, 0,2,null,DamageType.Physical,1),	// northwest
		new AttackTarget(0,  1, 0,2,null,DamageType.Physical,1),	// north
		new AttackTarget(1,  1, 0,2,null,DamageType.Physical,1),	// northeast

		new AttackTarget(-1, -1, 0,2,null,DamageType.Physical,1),	// southwest
		new AttackTarget(0,  -1, 0,2,null,DamageType.Physical,1),	// south
		new AttackTarget(1,  -1, 0,2,null,DamageType.Physical,1),	// southeast

		new AttackTarget(-1, 0, 0,2,null,DamageType.Physical,1),	// west
		new AttackTarget( 1, 0, 0,2,null,DamageType.Physical,1),	// east
	};

	/// <summary>
	/// This contains Spear's two entries plus two more that share the second coordinate 2: (-1,2)
	/// and (1,2).
	/// </summary>
	public static readonly AttackTarget[] Trident = new AttackTarget[] {
		new AttackTarget(0, 1, 0,2,null,DamageType.Physical,1),		// up one
		new AttackTarget(0, 2, 0,2,null,DamageType.Physical,1),		// up two x

		new AttackTarget(-1, 2, 0,2,null,DamageType.Physical,1),	// up two left
		new AttackTarget( 1, 2, 0,2,null,DamageType.Physical,1),	// up two right
	};

	public static readonly AttackTarget[] Sword = new AttackTarget[] {
		new AttackTarget(0, 1, 0,2,null,DamageType.Physical,1),		// up one
	};

	/// <summary>
	/// This matches Sword except for the last argument, which is 2 instead of 1.
	/// </summary>
	public static readonly AttackTarget[] Mace = new AttackTarget[] {
		new AttackTarget(0, 1, 0,2,null,DamageType.Physical,2),		// up one
	};

	/// <summary>
	/// This holds the same eight coordinate pairs and arguments as MorningStar, listed in a
	/// different order.
	/// </summary>
	public static readonly AttackTarget[] ExposionAroundTarget = new AttackTarget[] {
		new AttackTarget( 0, 1, 0, 2, null, DamageType.Physical, 1),
		new AttackTarget( 0, -1, 0, 2, null, DamageType.Physical, 1),
		
		new AttackTarget( 1, 1, 0, 2, null, DamageType.Physical, 1),
		new AttackTarget( 1, 0, 0, 2, null, DamageType.Physical, 1),
		new AttackTarget( 1, -1, 0, 2, null, DamageType.Physical, 1),
		
		new AttackTarget( -1, 1, 0, 2, null, DamageType.Physical, 1),
		new AttackTarget( -1, 0, 0, 2, null, DamageType.Physical, 1),
		new AttackTarget( -1, -1, 0, 2, null, DamageType.Physical, 1),
	};

}

/*
 * Builds a random Loot whose modifiers are picked to match a requested threat level.
 * CreateLootForThreatLevel first fills the shared modifier tables once by sorting the LootModifier
 * enum by name, then rolls a category and hands off to a builder. Weapons are put together by
 * trial from a root, an optional prefix and an optional postfix until LootHelpers.GetValue sums to
 * the level. Armor and boots take the single modifier at position level-1 in their table.
 */
using System.Collections.Generic;

public static class LootCreator
{
#region private vars
	/// <summary>
	/// initIfNeeded fills this along with the four arrays below, and a null here is the only test
	/// for whether any of them are built.
	/// </summary>
	private static LootModifier[] _swordModsPre;
    private static LootModifier[] _swordModsPost;
    private static LootModifier[] _swordModsType;

    private static LootModifier[] _armorMods;
    private static LootModifier[] _bootsMods;
#endregion

    public static Loot CreateLootForThreatLevel(int level, System.Random rand)
    {
    	initIfNeeded();

    	Loot loot = null;
    	// Next(5) yields 0 to 4, so values 0 to 2 give a weapon (three in five), 3 gives armor and
    	// 4 gives boots.
    	int type = rand.Next(5);
    	if (type < 3)
    	{
    		loot = createWeapon(level, rand);
    	}
    	else if (type == 3)
    	{
    		loot = createArmor(level);
    	}
    	else
    	{
    		loot = createBoots(level);
    	}

    	Log.Trace("Loot is named {0} with value {1} (requested value {2})", loot.Name, loot.Value, level);

    	return loot;
    }

    private static Loot createWeapon(int level, System.Random rand)
    {
    	var loot = new Loot();

    	// get loot modifiers
	    bool found = false;
	    LootModifier pre = LootModifier.none;
    	LootModifier post = LootModifier.none;
	    LootModifier type = LootModifier.none;

    	// Each try picks a new root and, while the total is still below the level, a random prefix
    	// and then a random postfix; pre and post are not reset at the start of a try, and after
    	// 1000 misses the last picks are used as they stand.
    	for (int ii = 0; ii < 1000 && found == false; ++ii)
    	{
		    int candidateLevel = 0;
		    type = _swordModsType[rand.Next(_swordModsType.Length)];

	    	// pick a root, check if its the level
			if (post == LootModifier.weapon_of_explosive_fire || post == LootModifier.weapon_of_explosive_magic)
			{
				if (type != LootModifier.weapon_bow && 
					type != LootModifier.weapon_shortbow && 
					type != LootModifier.weapon_crossbow)
				{
					// The explosives make it so these are the only valid weapons because they can explode in the hand
					post = LootModifier.none;
				}
			}

		    candidateLevel += LootHelpers.GetValue(type);
			if (candidateLevel == level)
			{
				// our root type is the right level, no awfixes needed
				found = true;
			}

			// pick a prefix, check if its the level
			if (found == false)
			{
				if (candidateLevel < level)
				{
					// there's room for an adjective
				    pre = _swordModsPre[rand.Next(_swordModsPre.Length)];
				}
				else 
				{
					// the root is too powerful for awfixes
					pre = LootModifier.none;
				}

				// Example on the first try for level 5, with post still none: root weapon_bow (4)
				// plus prefix weapon_magic_ (1) gives 5, so found is set and the postfix step is
				// skipped.
				candidateLevel = calc(pre, type, post);
				found = (candidateLevel == level);
			}

			// pick a postfix, check if its the level
			if (found == false)
			{
				if (candidateLevel < level)
				{
				    post = _swordModsPost[rand.Next (_swordModsPost.Length)];

					if (post == LootModifier.weapon_of_explosive_fire || post == LootModifier.weapon_of_explosive_magic)
					{
						if (type != LootModifier.weapon_bow && 
							type != LootModifier.weapon_shortbow && 
							type != LootModifier.weapon_crossbow)
						{

							post = LootModifier.none;
						}
					}
				}
				else 
				{
					post = LootModifier.none;
				}

				candidateLevel = calc(pre, type, post);
				found = (candidateLevel == level);
			}
    	}

    	loot.LootType = LootType.weapon;
    	// The root goes first so that LootHelpers.GetName replaces the word weapon before any
    	// prefix is put in front or any postfix after it.
    	var modlist = new List<LootModifier>();
    	modlist.Add(type);
    	if (pre != LootModifier.none)
    	{
    		modlist.Add(pre);
    	}
    	if (post != LootModifier.none)
    	{
    		modlist.Add(post);
    	}
    	loot.Modifiers = modlist.ToArray();

    	return loot;
    }

    private static int calc(LootModifier pre, LootModifier root, LootModifier post)
	{
		return LootHelpers.GetValue(pre) + LootHelpers.GetValue(root) + LootHelpers.GetValue(post);
	}

    private static Loot createBoots(int level)
    {
    	var loot = new Loot();
    	loot.LootType = LootType.boots;
    	// The table is in enum order, so level 1 takes the first boots modifier; level must be
    	// from 1 to the table length or the index throws.
    	loot.Modifiers = new LootModifier[]{_bootsMods[level-1]};

    	return loot;
    }

    private static Loot createArmor(int level)
    {

    	var loot = new Loot();
    	loot.LootType = LootType.armor;
    	loot.Modifiers = new LootModifier[]{_armorMods[level-1]};

    	return loot;
    }

    private static void initIfNeeded()
    {
        if (_swordModsPre == null)
        {
			var pre = new List<LootModifier>();
			var post = new List<LootModifier>();
			var type = new List<LootModifier>();

			var armor = new List<LootModifier>();
	    	var boots = new List<LootModifier>();
	    	// Only enum values 0 to 30 are scanned. A name ending in an underscore is a prefix, a
	    	// name starting weapon_of_ is a postfix and any other weapon_ name is a root, so
	    	// weapon_flaming_, weapon_of_explosive_fire and weapon_bow land in those three lists;
	    	// names in none of the categories are skipped.
	    	for (int ii = 0; ii < 31; ++ii)
	    	{
	    		var mod = (LootModifier)ii;
	    		var modstr = mod.ToString();
	    		if (modstr.StartsWith("weapon_"))
	    		{
	    			if (modstr[modstr.Length-1] == '_')
	    			{
	    				pre.Add(mod);
	    			}
	    			else if (modstr.StartsWith("weapon_of_"))
	    			{
	    				post.Add(mod);
	    			}
	    			else 
	    			{
	    				type.Add(mod);
	    			}
	    		}
	    		else if (modstr.StartsWith("armor_"))
	    		{
	    			armor.Add(mod);
	    		}
	    		else if (modstr.StartsWith("boots_"))
	    		{
	    			boots.Add(mod);
	    		}
	    	}

	    	_swordModsPre = pre.ToArray();
	    	_swordModsPost = post.ToArray();
	    	_swordModsType = type.ToArray();
	    	_armorMods = armor.ToArray();
	    	_bootsMods = boots.ToArray();
	    }
	}
}

/*
 * Turns loot modifiers into a display name and a number: GetName works from the enum names, and
 * both GetValue overloads use one fixed table, with the array form adding up its entries.
 */
using System.Text;

public static class LootHelpers
{
	public static string GetName(LootType name, LootModifier[] mods)
	{
		StringBuilder sb = new StringBuilder(name.ToString());
		for (int ii = 0; ii < mods.Length; ++ii)
		{
			string modstr = mods[ii].ToString();
			modstr = modstr.Replace("weapon_", string.Empty);
			modstr = modstr.Replace("armor_", string.Empty);
			modstr = modstr.Replace("boots_", string.Empty);
			// Once the category is stripped, the rest of the name decides where it goes: an of_
			// name is appended after a space, a name ending in an underscore is put in front, and
			// any other name replaces the word weapon. Example for weapon with weapon_bow,
			// weapon_flaming_, weapon_of_explosive_fire: bow, flaming_bow, flaming_bow
			// of_explosive_fire, then flaming bow of explosive fire.
			if (modstr.Contains("of_"))
			{
				sb.Append(" ");
				sb.Append(modstr);
			}
			else if (modstr[modstr.Length-1] == '_')
			{
				sb.Insert(0, modstr);
			}
			else 
			{
				sb.Replace("weapon", modstr);
			}
		}
		// Turns the leftover underscores, including the trailing one from each prefix, into
		// spaces.
		sb.Replace('_', ' ');

		return sb.ToString();
	}

	public static int GetValue(LootModifier[] mods)
	{
		int val = 0;
		for (int ii = 0; ii < mods.Length; ++ii)
		{
			val += GetValue(mods[ii]);
		}

		return val;
	}

	public static int GetValue(LootModifier mod)
	{
		int val = 0;
		switch(mod)
		{
			// weapon types
			case LootModifier.weapon_spear: 			val = 1; break;
			// A sword is worth 0, so it matches level 0 on its own and needs a prefix or postfix
			// to reach any higher level.
			case LootModifier.weapon_sword: 			val = 0; break;
			case LootModifier.weapon_mace:				val = 1; break;
			case LootModifier.weapon_morning_star:		val = 2; break;
			case LootModifier.weapon_trident:			val = 3; break;
			case LootModifier.weapon_shortbow:			val = 3; break;
			case LootModifier.weapon_bow:				val = 4; break;
			case LootModifier.weapon_crossbow:			val = 5; break;
			// weapon_of_ and prefixes
			case LootModifier.weapon_of_explosive_fire:	val = 3; break;
			case LootModifier.weapon_of_explosive_magic:	val = 2; break;
			case LootModifier.weapon_flaming_:			val = 2; break;
			case LootModifier.weapon_magic_:				val = 1; break;
			case LootModifier.weapon_holy_:				val = 3; break;

			// armor 
			case LootModifier.armor_of_mystic_immolation:	val = 1; break;
			case LootModifier.armor_of_flaming_immolation:	val = 2; break;
			case LootModifier.armor_of_dodging:				val = 3; break;
			case LootModifier.armor_of_physical_immolation:	val = 4; break;
			case LootModifier.armor_of_holy_immolation:		val = 5; break;
			case LootModifier.armor_of_fire_immunity:		val = 6; break;
			case LootModifier.armor_of_magic_immunity:		val = 7; break;
			case LootModifier.armor_of_physical_immunity:	val = 8; break;
			case LootModifier.armor_of_immunity:				val = 9; break;

			// boots 
			case LootModifier.boots_of_jumping:				val = 1; break;
			case LootModifier.boots_of_shadow:				val = 2; break;
			case LootModifier.boots_of_death_from_above:		val = 3; break;
			case LootModifier.boots_of_far_jumping:			val = 5; break;
			case LootModifier.boots_of_far_shadow:			val = 6; break;
			case LootModifier.boots_of_far_death_leap:		val = 6; break;
			case LootModifier.boots_of_epic_leaping:			val = 7; break;
			case LootModifier.boots_of_blinking:				val = 8; break;
			case LootModifier.boots_of_teleportation:		val = 9; break;

			// zilch
			case LootModifier.none:							val = 0; break;

			// Any modifier not listed is logged and counts as 0.
			default:
				Log.Trace("Cannot understand loot modifier {0}",mod);
			break;
		}

		return val;
	}
}

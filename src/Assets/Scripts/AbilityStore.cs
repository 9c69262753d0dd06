/*
 * Loads ability definitions from a CSV once and tracks which abilities one player has been
 * granted. The first constructor call fills static tables shared by every instance: a
 * name-to-index map and an info array indexed by Ability value. Each instance then gets its own
 * granted flags through Reset, which the constructor calls before any lookup can read them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AbilityStore
{
	static CsvDataStore csvData;
	static AbilityInfo[] infos;
	static Dictionary<string, int> mappings;
	bool[] grantedAbilities;


	public AbilityStore ()
	{
		if (null == csvData) {
			csvData = new CsvDataStore (Settings.FileAbilities);
			int numAbilities = (int)Ability.Count;
			infos = new AbilityInfo[numAbilities];
			mappings = new System.Collections.Generic.Dictionary<string, int> (numAbilities);
			for (int i = 0; i < numAbilities; i++) {
				mappings.Add (((Ability)i).ToString (), i);
			}
			// An empty CSV cell maps to Ability.none, so an ability with a blank prerequisite has
			// no prerequisite.
			mappings.Add (String.Empty, (int)Ability.none);
			var groupMappings = new Dictionary<string, AbilityGroup> ();
			for (int i = 0; i < (int)AbilityGroup.Count; i++) {
				groupMappings.Add (((AbilityGroup)i).ToString (), (AbilityGroup)i);
			}
			groupMappings.Add (String.Empty, AbilityGroup.none);
			for (int i = 0; i < numAbilities; i++) {
				// Rows are read in order but stored at the index of their name, so CSV row order
				// need not follow the enum.
				var abilityName = csvData.Get (i, "name");
				try {
					infos [mappings [abilityName]] = new AbilityInfo () {
						Ability = (Ability)mappings [abilityName],
						Title = csvData.Get (i, "title"),
						Prerequisite = (Ability)mappings [csvData.Get (i, "prerequisite")],
						Description = csvData.Get (i, "description"),
						Group = groupMappings [csvData.Get (i, "group")]
					};
				} catch {
					// An unknown name, prerequisite or group lands here; the row's name is logged
					// before the exception is rethrown.
					Log.Error ("Exception raised trying to process ability {0}", abilityName);
					throw;
				}
			}
		}
		Reset ();
	}

	public AbilityInfo[] AllInfos {
		get {
			return infos;
		}
	}

	public static Ability AbilityFromAbilityName (string name)
	{
		try {
			return (Ability)mappings [name];
		} catch (Exception) {
			Log.Error ("Cannot find ability {0}", name);
			throw;
		}
	}

	public void Reset ()
	{
		grantedAbilities = new bool[(int)Ability.Count];
	}

	public void GrantAbility (Ability ability)
	{
		if (ability != Ability.none) {
			grantedAbilities [(int)ability] = true;
		}
	}

	public virtual bool HasAbility (Ability ability)
	{
		return grantedAbilities [(int)ability];
	}

	public AbilityInfo GetAbilityInfo (Ability ability)
	{
		return infos [(int)ability];
	}

	// The min(abilities.Length, count of ungranted abilities) will be 
	// filled with the used abilities, and the rest will be Ability.none
	public int GetGrantableAbilities (Ability[] abilities)
	{
		int filledAbilities = 0;
		for (int i = 0; i < abilities.Length; i++) {
			// Each slot is filled by a fresh scan that skips whatever the array already holds,
			// including values left in later slots from before the call; slots that come back none
			// are not counted.
			abilities [i] = getAbilityNotInSet (abilities);
			if (abilities [i] != Ability.none) {
				filledAbilities++;
			}
		}
		return filledAbilities;
	}

	/// <summary>
	/// Returns the lowest-numbered ability that is not granted, not already in the array and whose
	/// prerequisite, if any, is granted, or none if no ability qualifies. Example: with only
	/// ability 0 granted and ability 1 requiring 0, an array without 1 gets 1.
	/// </summary>
	Ability getAbilityNotInSet (Ability[] abilities)
	{
		for (int i = 0; i < (int)Ability.Count; i++) {
			bool isItemInSet = false;
			// Test if the value at i is granted already
			if (grantedAbilities [i]) {
				isItemInSet = true;
			}
			if (isItemInSet) {
				continue;
			}
			Ability abilityInQuestion = (Ability)i;
			// Test if the value at i is in the set already
			for (int s = 0; s < abilities.Length; s++) {
				if (abilities [s] == abilityInQuestion) {
					isItemInSet = true;
				}
			}
			if (isItemInSet) {
				continue;
			}
			// Check impoortant properties
			var info = infos [i];
			if (info.Prerequisite != Ability.none && !grantedAbilities [(int)info.Prerequisite]) {
				isItemInSet = true;
			}
			if (isItemInSet) {
				continue;
			}
			return abilityInQuestion;
		}
		return Ability.none;
	}
}

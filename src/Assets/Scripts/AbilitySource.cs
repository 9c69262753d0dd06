/*
 * Builds the list of abilities offered to the player for one group. CalcAbilities sizes two static
 * arrays from Settings on first use and resets every slot to Ability.none. It then gathers the
 * player's eligible abilities of that group from the AbilityStore, shuffles them and copies the
 * leading ones into the offered array. The returned array and Abilities are the same static
 * instance, so each call overwrites what earlier callers hold.
 */
using System;
using UnityEngine;

public static class AbilitySource
{
	static AbilityInfo[] _abilities;
	static AbilityInfo[] _relevantAbilities;
	static System.Random rand = new System.Random ();


	/// <summary>
	/// Stays null until the first CalcAbilities call.
	/// </summary>
	public static AbilityInfo[] Abilities {
		get {
			return _abilities;
		}
	}

	public static AbilityInfo[] CalcAbilities (AbilityGroup targetGroup)
	{
		if (null == _abilities) {
			setup ();
		}
		// Clear arrays members (setting to "none")
		for (int i = 0; i < _abilities.Length; i++) {
			_abilities [i].Ability = Ability.none;
		}
		for (int i = 0; i < _relevantAbilities.Length; i++) {
			_relevantAbilities [i].Ability = Ability.none;
		}
		AbilityStore store = ActorManager.Instance.Player.Abilities;
		var infos = store.AllInfos;
		int fillCount = 0;
		for (int i = 0; i < infos.Length; i++) {
			var info = infos [i];
			// Collect those that are
			// 1. In target category
			// 2. Not already granted to player
			// 3. Player has prerequisite (or ability has no prerequisite)
			if (info.Group != targetGroup) {
				continue;
			}
			if (store.HasAbility (info.Ability)) {
				continue;
			}
			if (info.Prerequisite != Ability.none && !store.HasAbility (info.Prerequisite)) {
				continue;
			}
			_relevantAbilities [fillCount] = info;
			fillCount++;

		}
		_relevantAbilities.Shuffle<AbilityInfo> (fillCount, rand);
		// Slots past fillCount were reset to none above, so with fewer eligible abilities than
		// offer slots the tail stays none.
		for (int i = 0; i < _relevantAbilities.Length && i < _abilities.Length; i++) {
			_abilities [i] = _relevantAbilities [i];
		}
		return _abilities;
	}

	static void setup ()
	{
		_relevantAbilities = new AbilityInfo[Settings.GameplayNumAbilitiesPerGroup];
		_abilities = new AbilityInfo[Settings.GameplayNumAbilitiesOffered];
		for (int i = 0; i < _relevantAbilities.Length; i++) {
			_relevantAbilities [i].Ability = Ability.none;
		}
		for (int i = 0; i < _abilities.Length; i++) {
			_abilities [i].Ability = Ability.none;
		}
	}
}

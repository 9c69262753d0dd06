/// <summary>
/// Loot slots, weapon kinds and loot modifier names. Modifier names carry their slot as a prefix
/// and are grouped by slot: 13 weapon, 9 armor and 9 boots names. none comes last, so its value is
/// 31, while Weapon.None is 0.
/// </summary>
public enum LootType
{
  weapon,
  armor,
  boots,
}

public enum Weapon
{
  None,
  Hammer,
  Spear,
  Wand,
}

public enum LootModifier
{
  weapon_sword, weapon_spear, weapon_mace, weapon_morning_star, weapon_trident, weapon_bow, weapon_shortbow, weapon_crossbow,
  weapon_flaming_, weapon_holy_, weapon_magic_, weapon_of_explosive_fire, weapon_of_explosive_magic,
  armor_of_dodging, armor_of_fire_immunity, armor_of_flaming_immolation, armor_of_holy_immolation, armor_of_immunity,
  armor_of_magic_immunity, armor_of_mystic_immolation, armor_of_physical_immolation, armor_of_physical_immunity,
  boots_of_blinking, boots_of_death_from_above, boots_of_epic_leaping, boots_of_far_death_leap, boots_of_far_jumping,
  boots_of_far_shadow, boots_of_jumping, boots_of_shadow, boots_of_teleportation,
  none,
}

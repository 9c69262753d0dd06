/// <summary>
/// Applies an upgrade the player has just received by switching on the Ability value. Only the
/// acquire upgrades change anything here: they add bombs or knives to the inventory or replace the
/// player's weapon. Every other listed upgrade ends in an empty block, and an Ability with no case
/// reaches the default, which logs a warning.
/// </summary>
public static class PlayerReceivesUpgradeExecutor
{
    public static void PlayerDidReceiveUpgrade(Ability ability)
    {
        // Fetched once before the switch and shared by every case.
        Actor player = ActorManager.Instance.Player;

        // Each case ends in break, so exactly one block runs per call.
        switch(ability)
        {
            case Ability.upgrade_bomb_further:
            {
            } break;

            // Empty here; ItemExecutor.doBomb checks player.Abilities for upgrade_bomb_bigger to
            // pick a radius of 2 instead of 1, so this upgrade takes effect through that check and
            // not through this case.
            case Ability.upgrade_bomb_bigger:
            {


            } break;

            // In the same way, doBomb reads upgrade_bomb_damage to deal 2 damage per cell instead
            // of 1.
            case Ability.upgrade_bomb_damage:
            {


            } break;

            case Ability.upgrade_bomb_double:
            {


            } break;

            case Ability.upgrade_bomb_electric:
            {


            } break;

            case Ability.upgrade_bomb_acquire:
            {

                // Reads the current bomb count and writes it back plus 3, so 2 bombs become 5.
                player.SetInventoryCountFor(Item.Bomb, player.GetInventoryCountFor(Item.Bomb)+3);
            } break;


            case Ability.upgrade_defense_immunity_fire:
            {


            } break;

            case Ability.upgrade_defense_immunity_electricity:
            {


            } break;

            case Ability.upgrade_defense_immunity_projectiles:
            {


            } break;

             case Ability.upgrade_defense_shield_rest:
            {


            } break;

            case Ability.upgrade_defense_shield_bash:
            {


            } break;

            case Ability.upgrade_defense_shield_heart:
            {


            } break;



            case Ability.upgrade_epic_kill_3_heart:
            {


            } break;

            case Ability.upgrade_epic_kill_5_turn:
            {


            } break;

            case Ability.upgrade_epic_one_damage_per_turn:
            {


            } break;

            case Ability.upgrade_epic_freeze:
            {


            } break;

            case Ability.upgrade_epic_kill:
            {


            } break;

            case Ability.upgrade_epic_teleport:
            {


            } break;

            case Ability.upgrade_jump_further:
            {


            } break;

            case Ability.upgrade_jump_landing_kills:
            {


            } break;

            case Ability.upgrade_jump_through_walls:
            {


            } break;

            case Ability.upgrade_jump_knockback:
            {


            } break;

            case Ability.upgrade_jump_lunge:
            {


            } break;

            case Ability.upgrade_jump_kill_through:
            {


            } break;

            case Ability.upgrade_knife_laser:
            {

            } break;

            case Ability.upgrade_knife_further:
            {

            } break;

            case Ability.upgrade_knife_double:
            {

            } break;

            case Ability.upgrade_knife_acquire:
            {
                // Adds 6 knives the same way, and ItemExecutor.UseItem spends one for each knife
                // that hits an actor.
                player.SetInventoryCountFor(Item.Knife, player.GetInventoryCountFor(Item.Knife)+6);
            } break;

            case Ability.upgrade_knife_through_walls:
            {

            } break;

            case Ability.upgrade_knife_electric:
            {

            } break;


            case Ability.upgrade_weapon_acquire_spear:
            {
                // Replaces the current weapon outright; the two cases below do the same for the
                // hammer and the wand, so the last acquire received wins.
                player.Weapon = Weapon.Spear;
            } break;

            case Ability.upgrade_weapon_acquire_hammer:
            {
                player.Weapon = Weapon.Hammer;
            } break;

            case Ability.upgrade_weapon_acquire_wand:
            {
                player.Weapon = Weapon.Wand;
            } break;


            case Ability.upgrade_weapon_spear_deep_lunge:
            {


            } break;

            case Ability.upgrade_weapon_spear_further:
            {


            } break;

            case Ability.upgrade_weapon_spear_explode:
            {


            } break;

            case Ability.upgrade_weapon_spear_through_walls:
            {


            } break;

            case Ability.upgrade_weapon_spear_recover:
            {


            } break;

            case Ability.upgrade_weapon_spear_electric:
            {


            } break;

            case Ability.upgrade_weapon_hammer_knockback:
            {

            } break;

            case Ability.upgrade_weapon_hammer_more_damage:
            {

            } break;

            case Ability.upgrade_weapon_hammer_electric:
            {

            } break;

            case Ability.upgrade_weapon_hammer_fire_behind:
            {

            } break;

            case Ability.upgrade_weapon_hammer_sweep:
            {

            } break;

            case Ability.upgrade_weapon_hammer_cone_of_fire:
            {

            } break;

            case Ability.upgrade_weapon_wand_more_range:
            {

            } break;

            case Ability.upgrade_weapon_wand_even_more_range:
            {

            } break;

            case Ability.upgrade_weapon_wand_explodes:
            {

            } break;

            case Ability.upgrade_weapon_wand_attack_through:
            {

            } break;

            case Ability.upgrade_weapon_wand_recover_change:
            {

            } break;

            case Ability.upgrade_weapon_wand_acquire_charges:
            {

            } break;

            default:
            {
                // Only Ability values with no case come here, and the listed upgrades with empty
                // blocks return without a warning.
                Log.Warning("Do not know what to do when player recieves upgrade {0}", ability);
            }break;
        }
    }
}

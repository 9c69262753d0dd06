/*
 * Maps a Dpad direction to the attack animation for that direction, so a directional input can
 * pick which attack an actor plays.
 */
using System;
using UnityEngine;

/// <summary>
/// Convenience extension functions for working with actors.
/// </summary>
public static class ActorAnimationExtensions
{
    public static ActorAnimation ToActorAnimation(this Dpad dpad)
    {
        switch (dpad)
        {
            case Dpad.North:
                return ActorAnimation.AttackNorth;
            case Dpad.South:
                return ActorAnimation.AttackSouth;
            case Dpad.East:
                return ActorAnimation.AttackEast;
            case Dpad.West:
                return ActorAnimation.AttackWest;
            default:
                // Any Dpad value other than North, South, East and West throws an
                // ArgumentException with no message, so callers must pass one of those four.
                throw new System.ArgumentException();
        }
    }
}

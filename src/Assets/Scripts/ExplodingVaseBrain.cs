/*
 * Makes a vase explode when it is killed by an actor or by bashing into a wall. TimeToDie raises
 * the wish. DoMisbehave lays explosion effects over the in-bounds 3×3 block around the vase and
 * starts listening to the animation tick. After numAnimationFrames ticks the effects are removed,
 * every actor in the block takes fire damage and AbilityHasFinished is published.
 */
using System;
using UnityEngine;

public class ExplodingVaseBrain : Brain
{
    bool wantsToExplode;

    const int numAnimationFrames = 2;
    int explosionAnimationFrame;
    /// <summary>
    /// One slot per cell of the 3×3 block, filled column by column; out-of-bounds cells stay null.
    /// </summary>
    Effect[] explosions = new Effect[9];

    public ExplodingVaseBrain(Actor body)
        : base(body)
    {
    }

    public override bool WantsToMisbehave
    {
        get { return !IsDoneMisbehaving && wantsToExplode; }
    }

    public override void TimeToDie(DeathType deathType)
    {
        if (deathType == DeathType.Actor || deathType == DeathType.BashingIntoWall)
        {
            IsDoneMisbehaving = false;
            wantsToExplode = true;
        }
    }

    public override void DoMisbehave()
    {
        wantsToExplode = false;
        Body.Subscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick, (_) =>
            { onAnimationTick(); });
        var index = 0;
        for (int x = Body.X - 1; x <= Body.X + 1; x++)
        {
            for (int y = Body.Y - 1; y <= Body.Y + 1; y++)
            {
                if (Rules.TileIsInBounds(x, y))
                {
                    explosions[index] = EffectsManager.Instance.CreateEffect("explosion", x, y, numAnimationFrames);
                }
                // The index advances even for skipped cells, so each slot keeps its fixed
                // position.
                index++;
            }
        }
    }

    protected override void clearDesiresForNextTurn()
    {
        // Only the wish is cleared; unlike the base version, the IsDone flags are left as they
        // are.
        wantsToExplode = false;
    }

    void onAnimationTick()
    {
        explosionAnimationFrame++;
        // The first tick shows frame 1; the second reaches numAnimationFrames and ends the
        // explosion.
        if (explosionAnimationFrame == numAnimationFrames)
        {
            finallyGoAwayForGood();
        }
        else
        {
            incrementAllExplosionAnimations();
        }
    }

    void finallyGoAwayForGood()
    {
        Body.Unsubscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick);
        for (int i = 0; i < explosions.Length; i++)
        {
            if (explosions[i] != null)
            {
                explosions[i].DestroySelf();
                explosions[i] = null;
            }
        }
        for (int x = Body.X - 1; x <= Body.X + 1; x++)
        {
            for (int y = Body.Y - 1; y <= Body.Y + 1; y++)
            {
                Actor actor = ActorManager.Instance.GetActor(x, y);
                if (null != actor)
                {
                    actor.SetHealth(actor.Health - Settings.GameplayVaseExplodeDamage, DamageType.Fire);
                }
            }
        }
        IsDoneMisbehaving = true;
        MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(Body, Ability.attack_adjacent));
    }
    
    void incrementAllExplosionAnimations()
    {
        for (int i = 0; i < explosions.Length; i++)
        {
            if (explosions[i] != null)
            {
                explosions[i].AnimationFrame = explosionAnimationFrame;
            }
        }
    }
}

/*
 * Wall that hides a dormant powerup on its own cell, shows damage sprites while it still has
 * health and wakes the powerup once its health reaches zero.
 */
using System;
using UnityEngine;

public class PowerupWallBrain : Brain
{
	string spriteBaseImage;

	Actor powerup;

	public PowerupWallBrain (Actor body, DesignTile powerup) : base(body)
	{
		this.powerup = ActorFactory.Create (powerup, body.transform.parent.gameObject, body.X, body.Y);
		this.powerup.Dormant = true;
	}

	public override void HealthDidChange (DamageType damageType, int amount)
	{
		// The base name is captured once so suffixes don't stack; MaxHealth 3 and Health 1 give
		// base_damaged_2.
		if (String.IsNullOrEmpty (spriteBaseImage)) {
			spriteBaseImage = Body.SpriteImage;
		}
		if (Body.Health > 0) {
			Body.SpriteImage = String.Format ("{0}_damaged_{1}", spriteBaseImage, Body.MaxHealth - Body.Health);
			Body.spriteRenderer.color = EffectsManager.Instance.CurrentOverlayColor;
		} else {
			powerup.Dormant = false;
		}
	}
}

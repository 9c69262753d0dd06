/*
 * Wall that picks a random sprite variant and switches to damaged sprites as it loses health.
 */
using System;
using UnityEngine;

public class WallBrain : Brain
{
	string spriteBaseImage;

	public WallBrain(Actor body) : base(body) {
        // Range's upper bound is exclusive, so with 3 variants the letter is a, b or c, giving
        // names like name-b.
        var c = (char)(UnityEngine.Random.Range(0, Settings.GraphicsNumWallTileVariants) + 97);
        Body.SpriteImage = String.Format("{0}-{1}", Body.SpriteImage, c);
	}

	public override void HealthDidChange (DamageType damageType, int amount)
	{
		if (String.IsNullOrEmpty (spriteBaseImage)) {
			spriteBaseImage = Body.SpriteImage;
		}
		if (Body.Health > 0) {
			Body.SpriteImage = String.Format ("{0}_damaged_{1}", spriteBaseImage, Body.MaxHealth - Body.Health);
			Body.spriteRenderer.color = EffectsManager.Instance.CurrentOverlayColor;
		}
	}
}

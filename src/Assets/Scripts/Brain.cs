/*
 * Base controller for an actor. Every hook is a virtual no-op or a false answer, except turn
 * handling for hostile bodies, the attack animation, immunity and the tantrum warning; subclasses
 * override what they need. The IsDone flags report progress within a turn and are cleared through
 * clearDesiresForNextTurn.
 */
using UnityEngine;

public class Brain
{
	public Actor Body;

	public bool IsDoneAttacking;
	public bool IsDoneMoving;
	public bool IsDoneMisbehaving;

	public Brain (Actor body)
	{
		Body = body;
	}

	public virtual void DestroySelf ()
	{
	}

	public virtual string SaveData {
		get { return null; }
	}

	public virtual void Reset ()
	{
		clearDesiresForNextTurn ();
	}

	public virtual void LoadFromSaveData (string data)
	{
	}

	public virtual void ProcessNextTurnPhase (TurnPhase phase)
	{
		if (Body.IsHostile) {
			switch (phase) {
				case TurnPhase.Beginning:
					// Set here as well as in clearDesiresForNextTurn because a subclass, such as
					// ExplodingVaseBrain, may override that method without resetting the flags.
					IsDoneMoving = false;
					clearDesiresForNextTurn ();
					break;
				case TurnPhase.MonstersMove:
					if (WantsToMove) {
						DoMove ();
					}
					break;
				default:
					break;
			}
		}
	}

	public virtual void OnMoveToFinish ()
	{
		IsDoneMoving = true;
	}

	public virtual void OnBashToFinish ()
	{
		IsDoneAttacking = IsDoneMoving = true;
	}

	public virtual bool WantsToMove {
		get { return false; }
	}

	public virtual bool WantsToAttack {
		get { return false; }
	}

    public virtual bool WantsToMisbehave {
		get { return false; }
	}

	public virtual void DoMove ()
	{
	}

	public virtual void DoAttack (Dpad direction)
	{
		Body.SpriteAnchor.localPosition = Vector3.zero;
		Body.BodyAnimation.Play (direction.ToActorAnimation ().ToString ());
		// Invoke looks the method up on the actor by name after the delay, so this string must
		// match a method on the actor.
		Body.Invoke ("onAttackAnimationDidFinish", Body.AnimationDuration);
	}

    public virtual void DoMisbehave()
    {
    }

    public virtual bool TryLateAction()
    {
        return false;
    }

	public virtual void HealthDidChange (DamageType damageType, int amount)
	{
	}

    public virtual void OxygenDidChange()
    {
    }

    public virtual void CollectAsPowerup()
    {
    }

	public virtual void TimeToDie (DeathType deathType)
	{
	}

	public virtual int GetInventoryCountFor (Item item)
	{
		return 0;
	}

	public virtual void SetInventoryCountFor (Item item, int count)
	{
	}

	public virtual bool IsImmune (DamageType damageType)
	{
		// The default allows one immunity per body; PlayerBrain replaces this with ability checks.
		return Body.Immunity == damageType;
	}

	public virtual bool WantsToThrowATantrum {
		get { return false; }
	}

	public virtual void ThrowTantrumNowPlease ()
	{
		Log.Warning ("Request to throw tantrum but ThrowTantrumNowPlease not implemented in {0}", GetType ());
	}

	// Do not confuse with OnMoveToFinish or OnBashToFinish!
	public virtual void OnAttackAnimationDidFinish ()
	{
	}

	protected virtual void clearDesiresForNextTurn ()
	{
        IsDoneAttacking = IsDoneMoving = IsDoneMisbehaving = false;
	}
}

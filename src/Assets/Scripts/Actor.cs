/*
 * Represents one game piece on the tile grid, keeping its logical position, health and oxygen
 * while a separate Brain supplies its behaviour and receives its health, oxygen and movement
 * callbacks. Moves update the X and Y fields and ActorManager at once, then tween the transform;
 * when a tween ends, the finish handler checks the tile for drowning, tells the Brain and
 * publishes AbilityHasFinished. Health and oxygen changes go through SetHealth and SetOxygen,
 * which clamp, notify the Brain and publish ActorHealthChanged, and reaching zero health leads to
 * KillSelf. Event subscriptions are made in Awake and dropped when the actor goes dormant or is
 * destroyed.
 */
using UnityEngine;
using Aura;
using System;
using System.Linq;

public class Actor : CommandMonoBehaviour
{
	public Color activeColor;
	public Color illegalColor;
	public Color invalidColor;
	public Color highlightedColor;
	
	public DesignTile DesignTile;
	public Animation BodyAnimation;
	public SpriteRenderer spriteRenderer;

	public Ability AwaitingAction;

	public Ability CurrentAbility;

	public AbilityStore Abilities;
	
	public Brain Brain;

	public Transform SpriteAnchor;

	public string Name;
	
	public bool IsHostile;
	public bool IsInteractable;
	public bool IsPushable;
	public bool IsTelefraggable;
	public bool IsAttackable;
	public bool CanBeJumpedOver;
	public bool CanBeShotThrough;
	public bool IsLandingKillable;
	public bool TakesSinkingDamage;
	public bool IsHeavy;
	public bool IsInitialDecayable;

	public int MinAttackRange;
	public int MaxAttackRange;

	public int NumAnimationFrames;
	public float AnimationDuration;

	public int Movement;

	public Dpad Momentum;

	public ActorSpecialState SpecialState;

	public Weapon Weapon;

	public DamageType DamageType;
	public DamageType Immunity;

	[SerializeField] int _x;
	[SerializeField] int _y;
	[SerializeField] int _oldX;
	[SerializeField] int _oldY;
	[SerializeField] int _health;

	[SerializeField] int _maxHealth;
	[SerializeField] int _oxygen;
	[SerializeField] int _maxOxygen;
	[SerializeField] string _spriteImage;

	/// <summary>
	/// Awake registers each clip under the ActorAnimation name of its slot index, so the clip order
	/// must follow that enum's order.
	/// </summary>
	public AnimationClip[] Animations = new AnimationClip[7];

	public int[] AirPushes = new int[4] { 0, 0, 0, 0 };

	TileState currentState;
	bool _dormant;

	public string SaveData {
		get {
			return Brain.SaveData;
		}
	}

	public int X {
		get {
			return _x;
		}
	}
	
	public int Y {
		get {
			return _y;
		}
	}
	
	public int OldX {
		get {
			return _oldX;
		}
	}
	
	public int OldY {
		get {
			return _oldY;
		}
	}

	public bool WantsToMove {
		get {
			return Brain.WantsToMove;
		}
	}

	public bool WantsToAttack {
		get {
			return Brain.WantsToAttack;
		}
	}

	public bool WantsToMisbehave {
		get {
			return Brain.WantsToMisbehave;
		}
	}

	public void DoAttack(Dpad direction)
	{
		Brain.DoAttack(direction);
	}

	public void DoMisbehave()
	{
		Brain.DoMisbehave();
	}

	public bool TryLateAction()
	{
		return Brain.TryLateAction();
	}

	public bool IsDoneMoving {
		get {
			return Brain.IsDoneMoving;
		}
	}

	public bool IsDoneMisbehaving {
		get {
			return Brain.IsDoneMisbehaving;
		}
	}

	public bool WantsToThrowATantrum {
		get {
			return Brain.WantsToThrowATantrum;
		}
	}


	public bool IsPowerup {
		get {
			// Tests the GameObject name case-insensitively; resortAndRename sets that name to the
			// Name field plus coordinates.
			return name.ToLower().Contains("powerup");
		}
	}

	public bool IsImmune(DamageType damageType)
	{
		return Brain.IsImmune(damageType);
	}

	public int Damage {
		get {
			// Starts at 1 and adds one for a hammer and one for the damage upgrade, so a hammer
			// with the upgrade deals 3.
			var damage = 1;
			if (Weapon == Weapon.Hammer) damage++;
			if (Abilities.HasAbility(Ability.upgrade_weapon_hammer_more_damage)) damage++;

			return damage;
		}
	}

	public int Health {
		get {
			return _health;
		}
		private set {
			_health = value;
		}
	}
	
	public int MaxHealth {
		get {
			return _maxHealth;
		}
		set {
			// Also sets current health to the new maximum, so changing the maximum fully heals.
			_health = _maxHealth = value;
			
			MetagameEvents.ActorHealthChanged.Publish(new GameEventArgs<Actor>(this));
		}
	}
	
	public int Oxygen {
		get {
			return _oxygen;
		}
		set {
			// Clamped to 0 through MaxOxygen, e.g. 45 with a maximum of 30 stores 30; unlike
			// SetOxygen, this neither tells the Brain nor publishes an event.
			_oxygen = value;
			
			if (_oxygen <= 0)
			{
				_oxygen = 0;
			}
			
			if (_oxygen > _maxOxygen)
			{
				_oxygen = _maxOxygen;
			}
		}
	}
	
	public int MaxOxygen {
		get {
			return _maxOxygen;
		}
		set {
			_oxygen = _maxOxygen = value;
			
			MetagameEvents.ActorHealthChanged.Publish(new GameEventArgs<Actor>(this));
		}
	}

	public string SpriteImage {
		get {
			return _spriteImage;
		}
		set {
			if (_spriteImage != value)
			{
				_spriteImage = value;
				setSpriteImage();
			}
		}
	}
	
	public TileState State {
		get {
			return currentState;
		}
		set {
			// Colours change only on a real change; a value not listed in the switch keeps the
			// previous colour.
			if (currentState != value) {
				currentState = value;
				switch (currentState) {
				case TileState.Active:
					spriteRenderer.color = activeColor;
					break;
				case TileState.Illegal:
					spriteRenderer.color = illegalColor;
					break;
				case TileState.Inactive:
					spriteRenderer.color = invalidColor;
					break;
				case TileState.Highlighted:
					spriteRenderer.color = highlightedColor;
					break;
				}
			}
		}
	}
	
	public bool Dormant {
		get {
			return _dormant;
		}
		set {
			if (_dormant != value)
			{
				_dormant = value;
				// Going dormant hides the GameObject and drops subscriptions; waking calls
				// World.Instance.ReplaceActor for this actor before subscribing again.
				gameObject.SetActive(!value);
				if (value)
				{
					subscribeAll(false);
				}
				else
				{
					World.Instance.ReplaceActor(this);
					subscribeAll(true);
				}
			}
		}
	}

	public int SetHealth(int newHealth, DamageType damageType)
	{
		// Non-attackable actors ignore every damage type except Setup, and immune actors ignore
		// the change entirely; both cases return the unchanged health.
		if (IsAttackable == false && damageType != DamageType.Setup) {
			return _health;
		}

		if (IsImmune(damageType)) return _health;
		
		var oldHealth = _health;
		
		// Clamp to 0 through MaxHealth: with a maximum of 5, a request of 7 stores 5 and a request
		// of -2 stores 0.
		_health = newHealth > 0 ? newHealth : 0;
		_health = _health > MaxHealth ? MaxHealth : _health;
		
		if (oldHealth != _health)
		{
			// The Brain gets the signed difference, negative for damage, e.g. going from 3 to 1
			// passes -2.
			Brain.HealthDidChange(damageType, _health - oldHealth);
			MetagameEvents.ActorHealthChanged.Publish(new GameEventArgs<Actor>(this));
			
			// Zero health routes into KillSelf; a drop that leaves the actor alive plays the
			// damage animation only for visible damage types.
			if (_health == 0)
			{
				KillSelf(DeathType.Damage);
			}
			else if (_health < oldHealth)
			{
				if (damageType.IsVisibleDamage()) {
					SpriteAnchor.localPosition = Vector3.zero; // stop the cowering loop

					BodyAnimation.Play ("Take Damage");
				}
			}
		}
		
		return _health;
	}
	
	public int SetOxygen(int newOxygen)
	{
		if (newOxygen > _maxOxygen)
		{
			newOxygen = _maxOxygen;
		}
		if (newOxygen < 0)
		{
			newOxygen = 0;
		}
		
		// Only a real change reaches the Brain and the event, so a drain requested at zero stays
		// silent.
		if (newOxygen != _oxygen)
		{
			_oxygen = newOxygen;
			Brain.OxygenDidChange();
			MetagameEvents.ActorHealthChanged.Publish(new GameEventArgs<Actor>(this));
		}
		
		return _oxygen;
	}
	
	public int GetInventoryCountFor(Item item)
	{
		return Brain.GetInventoryCountFor(item);
	}
	
	public void SetInventoryCountFor(Item item, int count)
	{
		Brain.SetInventoryCountFor(item, count);
	}
	
	public void CollectAsPowerup()
	{
		Brain.CollectAsPowerup();
	}
	
	public void Reset()
	{
		// Writes the fields directly, so restoring health and oxygen here sends no Brain callback
		// or event.
		_health = _maxHealth;
		_oxygen = _maxOxygen;
		
		AwaitingAction = Ability.none;
		
		CurrentAbility = Ability.none;

		Momentum = Dpad.Invalid;

		SpecialState = ActorSpecialState.None;

		Brain.Reset();
		
		State = TileState.Active;

		Weapon = Weapon.None;
	}
	
	public void LoadFromSaveData(string data)
	{
		Brain.LoadFromSaveData(data);
	}
	
	public void KillSelf(DeathType deathType)
	{
		// Health is zeroed directly rather than through SetHealth, so Brain.HealthDidChange is not
		// called; the Brain hears of the death before the event goes out and before ActorManager
		// removes the actor.
		_health = 0;
		
		Brain.TimeToDie(deathType);
		
		MetagameEvents.ActorJustDied.Publish(new GameEventArgs<Actor>(this));
		
		ActorManager.Instance.KillActor(this);
	}
	
	public void DestroySelf()
	{
		// Unsubscribing first stops events from reaching an actor that is being torn down.
		subscribeAll(false);
		Brain.DestroySelf();
		ActorManager.Instance.DestroyActor(this);
	}
	
	public void WalkToLocation(int x, int y)
	{
		SetLocation(x, y, MovementType.Walking);
		
		CurrentAbility = Ability.move;
	}
	
	public void GetSuckedToLocation(int x, int y)
	{
		SetLocation(x, y, MovementType.Airflow);
		
		CurrentAbility = Ability.move;
	}
	
	public void JumpToLocation(int x, int y)
	{
		// Uses the walking tween and its finish handler, but records the ability as jump.
		SetLocation(x, y, MovementType.Walking);
		
		CurrentAbility = Ability.jump;
	}
	
	public void TeleportToLocation(int x, int y)
	{
		SetLocation(x, y, MovementType.Placement);
		
		CurrentAbility = Ability.jump;
		
		// Placement does not tween, so the finish logic runs here, synchronously.
		onMoveToFinish();
	}
	
	public void SetLocation(int x, int y, MovementType movementType)
	{
		// The logical position updates at once, so X and Y report the destination while the tween
		// is still running.
		_oldX = _x;
		_oldY = _y;
		
		_x = x;
		_y = y;
		
		var newPosition = new Vector3(x, y, transform.localPosition.z);
		switch (movementType)
		{
		case MovementType.Placement:
			transform.localPosition = newPosition;
			break;
		case MovementType.Walking:
			
			var tween = MoveToTween.Run (gameObject, newPosition, GameFeelManager.instance.slideDelay);
			tween.OnFinish (onMoveToFinish);

			break;
		case MovementType.Airflow:

			var swoopTween = MoveToTween.Run (gameObject, newPosition, GameFeelManager.instance.airflowSuctionDelay);
			swoopTween.OnFinish (onAirflowMoveToFinish);

			break;
		}
		
		ActorManager.Instance.MoveActor(this, _oldX, _oldY, x, y);
		
		resortAndRename();
	}
	
	public void BashToLocation(int x, int y, bool squishOnArrival)
	{
		// Unlike SetLocation, this leaves OldX and OldY unchanged and makes no
		// ActorManager.MoveActor call.
		_x = x;
		_y = y;
		
		var newPosition = new Vector3(x, y, transform.localPosition.z);

		var tween = MoveToTween.Run (gameObject, newPosition, GameFeelManager.instance.bashDelay);
		tween.OnFinish (() => onBashToFinish (squishOnArrival));

		// Stunned makes onNextTurnPhase skip this actor's Brain until TurnIsOver resets the state.
		SpecialState = ActorSpecialState.Stunned;

		resortAndRename();
	}

	public void DoAbility(Ability ability)
	{
		CurrentAbility = ability;

		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(this, ability));
	}

	public void ThrowTantrumNowPlease()
	{
		Brain.ThrowTantrumNowPlease();
	}

	void onAttackAnimationDidFinish ()
	{
		Brain.OnAttackAnimationDidFinish();
	}

	void Awake()
	{
		subscribeAll(true);

		for (var i = 0; i < Animations.Length; ++i) {
			BodyAnimation.AddClip (Animations [i], ((ActorAnimation)i).ToString ());
		}
	}

	void subscribeAll (bool subscribe)
	{
		if (subscribe)
		{
			Subscribe<GameEventArgs<TurnPhase>>(MetagameEvents.NextTurnPhase, (a) => onNextTurnPhase(a.Value));
			Subscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick, (_) => setSpriteImage());
			Subscribe<GameEventArgs>(MetagameEvents.SpritesheetWasJustReplaced, (_) => setSpriteImage());
			Subscribe<GameEventArgs>(MetagameEvents.OxygenHasFinishedMoving, (_) => onOxygenHasFinishedMoving());
		}
		else
		{
			Unsubscribe<GameEventArgs<TurnPhase>>(MetagameEvents.NextTurnPhase);
			Unsubscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick);
			Unsubscribe<GameEventArgs>(MetagameEvents.SpritesheetWasJustReplaced);
			Unsubscribe<GameEventArgs>(MetagameEvents.OxygenHasFinishedMoving);
		}
	}
	
	void setSpriteImage()
	{
		var spriteImageFilename = _spriteImage;
		
		if (NumAnimationFrames > 1)
		{
			// With 3 frames and an animation tick of 7, frame 1 is chosen and name_1.png is loaded
			// from the gfx sheet.
			var animFrame = GraphicsManager.Instance.animationTick % NumAnimationFrames;
			spriteImageFilename = spriteImageFilename + "_" + animFrame;
		}
		
		if (spriteRenderer != null)
		{
			try {
				spriteRenderer.sprite = SpritesheetManager.Instance.GetSprite(spriteImageFilename + ".png", "gfx");
			}
			catch {
				Log.Error("Exception raised trying to get sprite {0}.png for {1} at {2},{3}", spriteImageFilename, name, X, Y);
				throw;
			}
		}
	}
	
	void onBashToFinish(bool squishOnArrival)
	{
		// Being squished takes precedence over drowning; the Brain callback and the finish event
		// still fire after either death.
		if (squishOnArrival)
		{
			KillSelf(DeathType.BashingIntoWall);
		}
		else if (Rules.ConsumesTile(X, Y))
		{
			KillSelf(DeathType.Drowning);
		}
		
		Brain.OnBashToFinish();

		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(this, Ability.bash));
	}
	
	void onMoveToFinish()
	{
		if (Rules.ConsumesTile(X, Y))
		{
			KillSelf(DeathType.Drowning);
		}
		
		Brain.OnMoveToFinish();

		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(this, Ability.move));
	}

	void onAirflowMoveToFinish()
	{
		if (Rules.ConsumesTile(X, Y))
		{
			KillSelf(DeathType.Drowning);
		}
		
		Brain.OnMoveToFinish();

		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(this, Ability.move));
	}
	
	void onNextTurnPhase(TurnPhase phase)
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		
		// Beginning snapshots the position as the old position and, not being TurnIsOver, is also
		// passed to the Brain.
		if (phase == TurnPhase.Beginning)
		{
			_oldX = _x;
			_oldY = _y;
		}
		if (phase == TurnPhase.TurnIsOver)
		{
			// TurnIsOver clears stun and any other special state, then kills the actor if its tile
			// consumes it; this phase never reaches the Brain.
			SpecialState = ActorSpecialState.None;
			if (Rules.ConsumesTile(_x, _y))
			{
				KillSelf(DeathType.Drowning);
			}
		}
		else if (SpecialState != ActorSpecialState.Stunned) // skip stunned enemies
		{
			Brain.ProcessNextTurnPhase(phase);
		}
	}
	
	void resortAndRename()
	{
		name = string.Format("{0} ({1}, {2})", Name, _x, _y);
		// Sorting order falls as Y rises: from 32000, Y 5 gives 31995 and Y 6 gives 31994.
		spriteRenderer.sortingOrder = Settings.topmostSortingPosition - Y;
	}
	
	void onOxygenHasFinishedMoving()
	{
		var currentCell = SpaceshipManager.Instance.Spaceship.GetCell(_x, _y);
		// Each event drains one oxygen while the cell has no air; once oxygen is zero, the actor
		// takes one Suffocation damage instead, e.g. oxygen 1 lasts one event before health starts
		// to fall.
		if (currentCell.Air <= 0)
		{
			if (Oxygen == 0)
			{
				SetHealth(Health - 1, DamageType.Suffocation);
			}
			else
			{
				SetOxygen(Oxygen - 1);
			}
		}
	}
}

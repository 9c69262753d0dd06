/*
 * Advances fire across the spaceship grid once per turn and applies its damage. SpreadFire works
 * out every cell's next fire state into a buffer from the current state, writes the buffer back
 * while each burning cell loses one air, then publishes a redraw; BurnEverything then hurts actors
 * and damages cells that are on fire. The buffer is sized from the spaceship on first use and set
 * to null when a level ends or is designed, so it is rebuilt for each new ship. Animation ticks
 * are forwarded to the spaceship.
 */
using System;
using UniRx;
using UnityEngine;

public class FireManager : CommandMonoBehaviour {
	public static FireManager Instance;

	[SerializeField] private int _nextTurnFireWidth;
	[SerializeField] private int _nextTurnFireHeight;

	/// <summary>
	/// Filled from the old state before any cell changes, so fire can spread only one cell per turn
	/// rather than chaining across the ship.
	/// </summary>
	private bool[,] nextTurnFire;

	public void SpreadFire() {
		if (nextTurnFire == null) {
			nextTurnFire = new bool[SpaceshipManager.Instance.Spaceship.Width, 
				SpaceshipManager.Instance.Spaceship.Height];
			_nextTurnFireWidth = nextTurnFire.GetLength(0);
			_nextTurnFireHeight = nextTurnFire.GetLength(1);
		}
		// Cleared on every call because any cell not set true below must end the turn not burning.
		Array.Clear(nextTurnFire, 0, nextTurnFire.Length);
		int arrayWidth = nextTurnFire.GetLength(0);
		int arrayHeight = nextTurnFire.GetLength(1);
		Spaceship spaceship = SpaceshipManager.Instance.Spaceship;

		for(int x = 0; x < arrayWidth; x++) {
			for(int y = 0; y < arrayHeight; y++) {
				CellInfo cell = spaceship.GetCell(x, y);
				
				// Airless cells stay false, so a fire in a cell with no air goes out.
				if(cell.Air <= 0) {
					continue;
				} else if(cell.Fire) {
					nextTurnFire[x, y] = true;
				} else {
					int fireNeighbors = 0;

					if(spaceship.GetCell(x - 1, y).Fire) {
						fireNeighbors++;
					}
					if(spaceship.GetCell(x, y - 1).Fire) {
						fireNeighbors++;
					}
					if(spaceship.GetCell(x + 1, y).Fire) {
						fireNeighbors++;
					}
					if(spaceship.GetCell(x, y + 1).Fire) {
						fireNeighbors++;
					}

					// Example: two burning neighbours and flammability 5 give 3*2*5 = 30, which
					// beats Random.Range(0, 100) on rolls 0 to 29, a 30 percent chance.
					int chanceToCatchOnFire = 3 * fireNeighbors * cell.flammability;
					if(chanceToCatchOnFire > 0) {
						if(chanceToCatchOnFire > UnityEngine.Random.Range(0, 100)) {
							nextTurnFire[x, y] = true;
						}
					}
				}
			}
		}

		// Then after all those calcs I want to push all the colorings and damage to the cells
		for(int x = 0; x < arrayWidth; x++) {
			for(int y = 0; y < arrayHeight; y++) {
				CellInfo cell = spaceship.GetCell(x, y);
				cell.Fire = nextTurnFire[x, y];

				// A cell keeps burning only while it has air, so this drain eventually puts the
				// fire out.
				if(cell.Fire && cell.Air > 0) {
					cell.Air--;
				}
			}
		}

		// Now that the CellInfo's have new fire info, redraw (hides the Air if on fire, etc)
		MetagameEvents.RedrawFireAndOxygen.Publish(GameEventArgs.Empty);
	}

	public void BurnEverything() {
		// Takes its size from the buffer, so SpreadFire must have run since the buffer was last
		// set to null.
		int arrayWidth = nextTurnFire.GetLength(0);
		int arrayHeight = nextTurnFire.GetLength(1);
		Spaceship spaceship = SpaceshipManager.Instance.Spaceship;
		ActorManager actorManager = ActorManager.Instance;
		
		for(int x = 0; x < arrayWidth; x++) {
			for(int y = 0; y < arrayHeight; y++) {
				// Cells that don't exist or aren't burning are skipped.
				CellInfo cell = WorldHelpers.GetCellInfoAt(x, y);
				if(cell == null || !cell.Fire) {
					continue;
				} 
				
				Actor actor = actorManager.GetActor(x, y);
				if(actor != null) {
					actor.SetHealth(actor.Health - 1, DamageType.Fire);
				}

				cell.TryDamageCell();
			}
		}
	}

#region Initialization

	private void Awake() {
		Instance = this;

        this.Subscribe<GameEventArgs>(MetagameEvents.EndCurrentLevel, _ => onEndCurrentLevel());
        this.Subscribe<GameEventArgs>(MetagameEvents.PCGHasDesignedEverything, _ => onPCGHasDesignedEverything());
		this.Subscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick, _ => onAnimationTick());
	}
	private void onEndCurrentLevel() {
		nextTurnFire = null;
	}
	private void onPCGHasDesignedEverything() {
		nextTurnFire = null;
	}
	private void onAnimationTick() {
		Spaceship spaceship = SpaceshipManager.Instance.Spaceship;
		if(spaceship != null) {
			spaceship.ToggleAnimations();
		}
	}

#endregion
}

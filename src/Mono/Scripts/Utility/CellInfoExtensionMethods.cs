using UnityEngine;

public static class CellInfoExtensionMethods {

	// DAMAGE AND FIRE

	public static void DamageCell(this CellInfo info) {
		// don't damage space

		if(info.CellType == CellType.outerSpace || info.integrity == 0) {
			// or robust cells
			return;
		}

		info.damage++;
		// The first hit (damage 1) opens airflow 1 and, next to space, a vacuum of 3. The second
		// hit turns the cell into wreckage floor and may breach the hull.
		if(info.damage < 2) {

			info.AirflowAllowed = info.damage;

			// 2. If damaged space is one tile away from space, it's
			// really janky and has a high vacuum
			if(info.IsNextToSpace()) {
				info.VacuumPower = info.VacuumsLeft = 3 * info.damage;
			}

		} else {

			CellInfoFactory.AssignCellType(info, CellType.floor, "wreckage");

			// punch a giant hole that will open us up to space
			if(info.IsNextToSpace()) {
				info.MakeHullBreach();
			}
		}

		// 3. If there's oxygen and the cell is flammable, burn it down

		if(info.Air > 0 && info.flammability > 0 &&
				UnityEngine.Random.Range(0, 10) < info.flammability) {
			info.Fire = true;
		}

		info.Cell.InfoWasChanged();
	}

	public static void TryDamageCell(this CellInfo info) {
		// don't damage space
		
		if(info.CellType == CellType.outerSpace) {
			return;
		}

		// For example, integrity 7 with damage 1 gives 5, so rolls of 0 to 4 resist, a 50% chance.
		// Each point of damage makes the cell easier to hit.
		int weighedOdds = info.integrity - (info.damage * 2);
		if(UnityEngine.Random.Range(0, 10) < weighedOdds) {
			// this cell resists
			return;
		}

		// With integrity 0 the odds are 0 or less, so the roll never resists and this check is
		// what stops the damage.
		if(info.integrity == 0) {
			// or robust cells
			return;
		}

		info.DamageCell();
	}

	// if the cell is flammable (any cell with > 0 flammability), it catches
	// fire - visually - but does not actually catch fire.
	// this means that the flammability stat does double duty as
	// both a "how fast this catches on fire" stat and a
	// "can this start on fire" stat rolled into one. Nice!
	public static void LightOnFire(this CellInfo info) {

		// Unlike DamageCell, this does not check for air.
		if(info.CellType == CellType.outerSpace || info.flammability == 0) {
			return;
		}

		info.Fire = true;
		info.Cell.InfoWasChanged();
	}

	// makes the cell awaken to a vacuum event
	// and sucks up a lot of air over time (but not immediately)
	public static void MakeHullBreach(this CellInfo info) {
		// PrepForAirflow refills VacuumsLeft from VacuumPower.
		info.VacuumPower = info.VacuumsLeft = 15;
		info.Air = Settings.BreachAir;
	}

	// HELPERS THAT SEEM OUT OF PLACE

	public static bool IsNextToSpace(this CellInfo center) {
		if(center.Cell == null) {
			// how can space be space if it's next to space?
			Log.Warning("Space is next to space? Is this space? {0}", center.name);
			// A cell with no Cell is treated as next to space.
			return true;
		}

		int x = center.Cell.X;
		int y = center.Cell.Y;

		CellInfo temp = WorldHelpers.GetCellInfoAt(x - 1, y);
		// Null neighbours never count as space.
		if(temp != null && temp.CellType == CellType.outerSpace) {
			return true;
		}

		temp = WorldHelpers.GetCellInfoAt(x + 1, y);
		if(temp != null && temp.CellType == CellType.outerSpace) {
			return true;
		}

		temp = WorldHelpers.GetCellInfoAt(x, y - 1);
		if(temp != null && temp.CellType == CellType.outerSpace) {
			return true;
		}

		temp = WorldHelpers.GetCellInfoAt(x, y + 1);
		if(temp != null && temp.CellType == CellType.outerSpace) {
			return true;
		}

		return false;
	}

	public static bool CanBeShotThrough(this CellInfo info) {
		return info.IsPassable();
	}

	public static bool CanBeSlidOver(this CellInfo info) {
		return info.IsPassable();
	}

	public static bool IsBombable(this CellInfo info) {
		return info.IsPassable();
	}

	// returns true if this cell can be jumped on
	// (instead of over)
	public static bool IsJumpable(this CellInfo info) {
		return info.CellType == CellType.floor || info.CellType == CellType.outerSpace;
	}

	public static bool IsPassable(this CellInfo info) {
		return info.passable;
	}

	/// <summary>
	/// Returns whether or not a cell can receive impact by moving an
	/// actor by force (whether by bash or kick).
	/// </summary>
	/// <param name="info">Info (the cell info).</param>
	public static bool IsPushReceivable(this CellInfo info) {
		return IsPassable(info);
	}

	public static void PrepForAirflow(this CellInfo info) {
		// Refills the per-turn budgets from the stored powers.
		info.VacuumsLeft = info.VacuumPower;
		info.AirMovementRemaining = info.AirflowAllowed;
	}

	public static bool Interact(this CellInfo info, Actor interactor) {
		return CellInteractions.Interact(info, interactor);
	}

	public static void ReplaceWith(this CellInfo info, CellType cellType) {
		CellInfoFactory.AssignCellType(info, cellType, null);
		info.Cell.InfoWasChanged();
	}

}

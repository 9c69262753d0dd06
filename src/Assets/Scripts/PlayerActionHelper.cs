/// <summary>
/// Carries out the player's air and thrust actions on the ship's cell grid. Venting turns one
/// oxygen into air for the player's cell and its four neighbours, and filling draws air from those
/// cells back into oxygen. The Can methods give the matching checks. player and ship are fetched
/// from their managers on every access.
/// </summary>
public static class PlayerActionHelper
{
	private static Actor player {get{ return ActorManager.Instance.Player;} }
	private static Spaceship ship {get{ return SpaceshipManager.Instance.Spaceship;} }

	public static void TryStrip()
	{
		
	}

	public static void TryClothe()
	{
		
	}
	
	public static void TryVent()
	{
		if (player.Oxygen > 0)
		{
			player.SetOxygen(player.Oxygen - 1);
			int atmosToRelocate = Settings.PlayerVentOxygenAmount;
			int analysis = 0;
			int currentX = player.X;
			int currentY = player.Y;
			
			// The position never changes in the loop, so every pass tops up the same five cells,
			// one unit per check. The remaining amount is only tested at the top of a pass, and
			// the 25-pass cap ends the loop once all five cells are full.
			while(atmosToRelocate > 0 && analysis < 25)
			{
				analysis++;
				CellInfo info = ship.GetCell(currentX, currentY);
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				
				info = ship.GetCell(currentX+1, currentY);
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				info = ship.GetCell(currentX-1, currentY);
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				info = ship.GetCell(currentX, currentY+1);
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
				info = ship.GetCell(currentX, currentY-1);
				if (info.Air < Settings.FullAirAmount)
				{
					atmosToRelocate--;
					addAir(info);
				}
			}
		}
		// Published under Ability.move, and also when no oxygen was there to vent.
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.move));
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.move));
	}
	
	public static void TryFill()
	{
		int currentX = player.X;
		int currentY = player.Y;
		CellInfo info = ship.GetCell(currentX, currentY);
		// Example: with Air 5 on the cell, the player gains 1 oxygen and the cell drops to 3,
		// while each neighbour with Air above 1 and AirflowAllowed of at least 1 loses 1 more.
		if (info.Air >= 2 && player.Oxygen < player.MaxOxygen)
		{
			player.SetOxygen(player.Oxygen + 1);
			info.Air -= 2;
			info = ship.GetCell(currentX+1, currentY);
			if(info.Air > 1 && info.AirflowAllowed >= 1)
			{
				info.Air--;
			}
			info = ship.GetCell(currentX-1, currentY);
			if(info.Air > 1 && info.AirflowAllowed >= 1)
			{
				info.Air--;
			}
			info = ship.GetCell(currentX, currentY+1);
			if(info.Air > 1 && info.AirflowAllowed >= 1)
			{
				info.Air--;
			}
			info = ship.GetCell(currentX, currentY-1);
			if(info.Air > 1 && info.AirflowAllowed >= 1)
			{
				info.Air--;
			}
		}
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.move));
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.move));
	}
	
	public static void TryThrust()
	{
		TargettingOverlayHelper.SetupJumpTargets();
	}
	
	public static void TryHelp()
	{
	}
	public static void TryUseUtility(int pocket)
	{
	}
	
	
	public static bool canUseThrust()
	{
		// Needs enough oxygen for one thrust and at least one jump target as counted by
		// ActorCanHasMaybe.
		return player.Oxygen >= Settings.ThrustOxygenAmount 
			&& ActorCanHasMaybe.NumValidJumpTargets(player) > 0;
	}
	public static bool CanVentAir()
	{
		return player.Oxygen > 0;
	}
	public static bool CanFillAir()
	{
		CellInfo info = ship.GetCell(player.X, player.Y);
		// The same air and oxygen test as TryFill, with an added rule that the cell is not outer
		// space.
		return info.Air >= 2 
			&& player.Oxygen < player.MaxOxygen 
			&& info.CellType != CellType.outerSpace;
	}
	
	
	private static void addAir(CellInfo info)
	{
		// A negative amount is set to 0 and gets no added unit on this call.
		if(info.Air < 0)
		{
			info.Air = 0;
			return;
		}
		info.Air++;
	}
}

using UnityEngine;
using System;

public static class CarnageHelpers {

	// creates big fires and broken things on a new floor
	// with a lot of actors around
	public static void CreateInitialCarnage() {

		var player = ActorManager.Instance.Player;

		// 1. Get some initial values
		int playerX = PCGManager.Instance.PlayerStartX;
		int playerY = PCGManager.Instance.PlayerStartY;

		// At level 3 this gives MinCarnage + 2 × AddedCarnagePerLevel hurts and NumForcedFires + 2
		// fires. Fires use up the first hurts.
		int hurtsLeft = Settings.MinCarnage + Settings.AddedCarnagePerLevel * (GameStatsManager.Instance.CurrentLevel - 1);
		int firesLeft = Settings.NumForcedFires + (GameStatsManager.Instance.CurrentLevel - 1);

		// Capped at 100 attempts, so maps with a lot of space end with fewer hurts instead of
		// looping forever.
		for(int safety = 0; safety < 100; safety++) {
			if(hurtsLeft <= 0) {
				break;
			}

			// The integer Range excludes its upper bound, so the offsets run from -10 to +9.
			int testX = UnityEngine.Random.Range(playerX - 10, playerX + 10);
			int testY = UnityEngine.Random.Range(playerY - 10, playerY + 10);
			var infoAtTest = WorldHelpers.GetCellInfoAt(testX, testY);

			if(infoAtTest.CellType == CellType.outerSpace) {
				continue;
			}

			if(firesLeft > 0) {
				firesLeft--;
				infoAtTest.LightOnFire();
			} else {
				infoAtTest.DamageCell();
			}

			hurtsLeft--;
		}

		
	}

}

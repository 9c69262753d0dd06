using UnityEngine;

/// <summary>
/// const values are compiled into their callers. The static fields can be changed at runtime, and
/// only Reset puts any of them back.
/// </summary>
public static class Settings
{
	public const int SpaceshipWidth = 40;			// Board width and height in tiles
	public const int SpaceshipHeight = 20;
	public const int ChanceFireSpeadsPerCell = 3;	// 1/N chance fire spreads for each cell, where N is this number
	public const int FullAirAmount = 3;					// Amount of air heated by one unit of fire
	public const int AirflowPerTurn = 100;				// Amount of air flowing into each cell, unaffected by fire or decompression (is removed after each cell)
	public const int WideOpenAirflowAllowed = 15;			// If we are venting to the atmosphere, this is the most amount we are allowed to keep
	public const int SmallHullBreach = 3;				// How much air flows in to a space that is vacuum
	public const int MaxPlayerOxygen = 30;					// The most air the player can take at once
	public const int PlayerVentOxygenAmount = 25;				// MaxPlayerOxygen/VentOxygenAmount units of oxygen are stored in each vent
	public const int RefillAirAmount = 2;			// How much air is returned to the player's tank when they step on the vent
	public const int ThrustOxygenAmount = 3;			// How much air to get from a thruster
	public const int WallHealth = 2;					// Walls have 2 health

	public const int BreachAir = -100000;
	public const int MinAirForBlowing = -5;			// We blow stuff off the map once pressure gets this high
	public const int MinCarnage = 5;					// How much we destroy on level 0
	public const int AddedCarnagePerLevel = 5;		// How much more we destroy on level n
	public const int NumForcedFires = 2;					// How many fires we limit tiles to having

	/// <summary>
	/// Actor sets sortingOrder to this minus Y. Unity's sortingOrder is a 16-bit signed value, so
	/// the result has to stay at or below 32767.
	/// </summary>
	public static int topmostSortingPosition = 32000;	// highest (behind) position for Actor sorting

	public static Tile DefaultTile = Tile.Water;
	
	// Gameplay settings

	public static bool GameplayPlayerBumpToAttack = true;		// Can either be true or false
	public static bool GameplayPlayerTapToAttack = true;	// Can either be true or false
	public static bool GameplayPlayerTapToShoot = true;	// Can either be true or false
	public static bool GameplayPlayerTapToJump = false;			// Either this or GameplayPlayerSlideToJump (not both)
	public static bool GameplayPlayerSlideToJump = true;		// Either this or GameplayPlayerTapToJump (not both)
	public static bool GameplayPlayerLungeAttack = true;		// Other attack option in addition to GameplayPlayerSlideToJump

	public static int GameplayPlayerMinJumpRange = 2;			// Minimum jump distance
	public static int GameplayPlayerMaxJumpRange = 2;			// Maximum jump distance

	/// <summary>
	/// The only setting that Reset restores.
	/// </summary>
	public static bool GameplayUseCooldowns = true;			// Can either be true or false

	public static bool GameplaySlideToPush = true;				//	sliding is also pushing (not either/or)

	public static bool GameplayPlayerCanAttackVases = true;
	public static bool GameplayPlayerCanPushWalls = false;

	public static bool GameplayPushVasesForFree = true;
	public static bool GameplayCrushIntoWalls = true;			// Push things into walls to destroy them (often for free)

	public static int GameplayPushDistance = 1;
	
	public static int GameplayDistanceUntilEnemyWakesUp = 8;	// Distance the player need to be from a sleeping enemy to bother it

	public static int GameplayBashLightDistance = 3;
	
	public static int GameplayBashHeavyDistance = 1;

	public static int GameplayLevelsUntilExit = 11;
	
	public static int GameplayVaseExplodeDamage = 1;
	
	public static int GameplayHighestPossiblePlayerHealth = 12;
	
	public static int GameplayHighestPossiblePlayerMana = 12;
	
	public static int GameplayNumAbilitiesPerGroup = 6;
	
	public static int GameplayNumAbilitiesOffered = 4;

	public static int GameplayBowRange = 4;

	public static int GameplayShortbowRange = 3;

	public static int GameplayCrossbowRange = 5;

	// UI related constants
	public static int UIButtonJumpVisible = 1;

	public static int UIButtonAttackVisible = 2;

	public static int UIButtonPushVisible = 3;

	public static int UIButtonTeleportVisible = 4;

	public static int UIButtonRestVisible = 5;


	public static int UIButtonFontLarge = 56;
	
	public static int UIButtonFontSmall = 36;

	// World
	public static int WorldGroundBufferHeight = 16;

	public static int WorldStartingBadguyPos = 24;

	public static int WorldTileExitFromEndOfWorldOffset = 3;

	public static int TargetFPS = 60;
	
	public static int MaxLiveDistanceFromPlayer = 9;
	
	public static float SwipeDeadzone = 2;
	
	public static float SwipeDirectionTolerance = 0;
	
	// Graphics
	public static float AnimationTicksPerSecond = 3;

	public static int AnimationMicroTicksPerSecond = 8;


	public static int GraphicsNumWaterAnimationFrames = 8;

	public static int GraphicsNumGroundTileVariants = 2;

	public static int GraphicsNumWallTileVariants = 1;

	public static int GraphicsNumDamagedGroundTileVariants = 2;
	
	// Generate
	public static bool GenerateUsesPreStart = true;
	
	public static bool GenerateUsesPostEnd = false;

	public static int GenerateSegmentHeight = 24;
	
	public static int GenerateSegmentWidth = 32;
	
	public static int GenerateChanceTileHasInitalDecay = 30;
	
	public static int GenerateNumUniqueLevels = 23;

	// PCG
	public static int PCGWorldWidthInRegions = 100;
	
	public static int PCGWorldHeightInRegions = 100;
	
	public static int PCGWorldDifficultyPeriodX = 10;
	
	public static int PCGWorldDifficultyPeriodY = 10;
	
	public static int PCGWorldDifficultyMaximum = 10;
	
	public static int PCGPlayerStartSafeZoneRadius = 3;

	public static int PCGNumFloorsItemDungeon = 1;
	
	public static int PCGNumFloorsInHell = 9;
	
	// Item Constants
	public static int ItemKnifeMinRange = 1;
	public static int ItemKnifeMaxRange = 4;
	public static int ItemKnifeRangeUpgradeIncrease = 2;
	public static int ItemKnifeNormalDamage = 1;
	public static int ItemKnifeMoreDamage = 3;
	
	public static float ItemTeleportMaxRange = 5.5f;
	
	public static float ItemBombMaxRange = 3.5f;

	// Filenames
	public static string FileAbilities = Application.streamingAssetsPath + "/Abilities.csv";

	/// <summary>
	/// These paths are built once, when the class is first used.
	/// </summary>
	public static string FileAbilityGroups = Application.streamingAssetsPath + "/AbilityGroups.csv";
	
	public static string FileActors = Application.streamingAssetsPath + "/Actors.csv";
	
	public static string FileCellInfos = Application.streamingAssetsPath + "/Tiles.csv";

	public static string FileLevels = Application.streamingAssetsPath + "/Levels.csv";
	
	public static string FileBiomes = Application.streamingAssetsPath + "/Biomes.csv";

	/// <summary>
	/// Restores only GameplayUseCooldowns. Every other mutable setting keeps whatever value it was
	/// last given.
	/// </summary>
	public static void Reset ()
	{
		GameplayUseCooldowns = true;
	}
}

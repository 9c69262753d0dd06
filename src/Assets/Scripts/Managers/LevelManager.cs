/*
 * Drives game flow by publishing metagame events in a fixed order. Starting a game resets stats,
 * then publishes new-game, setup and start events, a switch to Gameplay and a UI redraw before
 * pointing the camera at the player. Completing a level ends the current one and advances
 * GameStatsManager before SetupNextLevel, whose handler in PCGManager builds the ship from
 * GameStatsManager's current level. DbgRecreateLevel repeats the same sequence without advancing
 * the level.
 */
using Vexe.Runtime.Extensions;

public static class LevelManager
{
    /// <summary>
    /// Only switches the game state; no level events are published.
    /// </summary>
    public static void DoGameover()
    {
        MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Gameover));
    }

    /// <summary>
    /// Ends the level, publishes EndGame with false and returns to the Intro state.
    /// </summary>
    public static void EndCurrentGame()
    {
        MetagameEvents.EndCurrentLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.EndGame.Publish(new GameEventArgs<bool>(false));
        MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Intro));
    }

    public static void StartNewGame()
    {
        GameStatsManager.Instance.Reset();

        MetagameEvents.StartNewGame.Publish(GameEventArgs.Empty);
        MetagameEvents.SetupNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.StartNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Gameplay));
        MetagameEvents.RedrawUINeeded.Publish(GameEventArgs.Empty);
        CameraManager.Instance.watchTarget = ActorManager.Instance.Player.gameObject;
    }

    /// <summary>
    /// Loading skips the setup and start events; it only publishes LoadGame, switches to Gameplay
    /// and redraws.
    /// </summary>
    public static void LoadGame()
    {
        MetagameEvents.LoadGame.Publish(GameEventArgs.Empty);
        MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Gameplay));
        MetagameEvents.RedrawUINeeded.Publish(GameEventArgs.Empty);
    }

    public static void CompleteLevel()
    {
        MetagameEvents.EndCurrentLevel.Publish(GameEventArgs.Empty);
        GameStatsManager.Instance.NextLevel();
        MetagameEvents.SetupNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.StartNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.RedrawUINeeded.Publish(GameEventArgs.Empty);
        CameraManager.Instance.watchTarget = ActorManager.Instance.Player.gameObject;
    }

    public static void DbgRecreateLevel()
    {
        MetagameEvents.EndCurrentLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.SetupNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.StartNextLevel.Publish(GameEventArgs.Empty);
        MetagameEvents.RedrawUINeeded.Publish(GameEventArgs.Empty);
        CameraManager.Instance.watchTarget = ActorManager.Instance.Player.gameObject;
    }
}

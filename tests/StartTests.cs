/*
 * Checks what a new Host does before and after the "start" and "escape" commands: title screen,
 * ship layout, level intro, a first step, the FPS counter and the title image's scale. Errors
 * swaps Console.Error for a StringWriter so a test can assert on what the game writes there.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    /// <summary>What the action writes to standard error, where the game's errors go.</summary>
    static string Errors(System.Action action)
    {
        var errors = new StringWriter();
        var stderr = System.Console.Error;
        // The finally restores the real stream even when the action throws, so later tests still
        // write to standard error.
        System.Console.SetError(errors);
        try { action(); }
        finally { System.Console.SetError(stderr); }
        return errors.ToString();
    }

    [Fact]
    public void LaunchShowsTheTitleOnly()
    {
        var host = new Host(1);
        Assert.Equal(GameState.Intro, GameStateManager.Instance.CurrentState);
        Assert.True(host.Scene.Title.activeInHierarchy);
        Assert.False(host.Scene.PlayScreen.activeInHierarchy);
        Assert.False(host.Scene.Sidebar.activeInHierarchy);
    }

    [Fact]
    public void StartBuildsAShipWithThePlayerOnTheBridgeAndWaitsForThePlayer()
    {
        // The whole start runs inside Errors, so any "Error" written while the ship is built fails
        // the test at the end.
        var errors = Errors(() =>
        {
            var host = new Host(1);
            host.Do("start");
            Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
            Assert.Equal(PCGShipDesigner.PlayerStartX, Play.Player.X);
            Assert.Equal(PCGShipDesigner.PlayerStartY, Play.Player.Y);
            Assert.Equal(CellType.floor, Play.Cell(Play.Player.X, Play.Player.Y).CellType);
            Assert.Contains(ActorManager.Instance.AllActors, a => a.Name == "crate");
            // Column 0 of the player's row is wall.
            Assert.Equal(CellType.wall, Play.Cell(0, Play.Player.Y).CellType);
            var exit = Play.Find((c, cx, cy) => c.interactor == "exit");
            Assert.Equal(CellType.wall, Play.Cell(SpaceshipManager.Instance.Spaceship.Width - 1, exit.iY).CellType); // no column to spare
            var space = Play.Find((c, cx, cy) => c.CellType == CellType.outerSpace);
            // Outer space holds no air.
            Assert.Equal(0, Play.Cell(space.iX, space.iY).Air);
            Assert.True(host.Scene.LevelIntro.activeInHierarchy);
            Assert.Contains("Health 3 Oxygen 30", host.Screen());
        });
        Assert.DoesNotContain("Error", errors);
    }

    [Fact]
    public void EscapeHidesTheLevelIntro()
    {
        var host = new Host(1);
        host.Do("start");
        host.Do("escape");
        Assert.False(host.Scene.LevelIntro.activeInHierarchy);
        Assert.True(host.Scene.Sidebar.activeInHierarchy);
    }

    [Fact]
    public void AStepMovesThePlayerOneCellAndAWallStopsIt()
    {
        var host = Play.Started();
        int x = Play.Player.X, y = Play.Player.Y;
        host.Do("up");
        Assert.Equal(new[] { x, y + 1 }, new[] { Play.Player.X, Play.Player.Y });
        // One step uses one game turn.
        Assert.Equal(1, GameStateManager.GameTurn);

        // Column 0 is wall, so moving left from x = 1 is blocked, and the blocked move uses no
        // turn.
        Play.Place(1, y + 1);
        host.Do("left");
        Assert.Equal(1, Play.Player.X);
        Assert.Equal(1, GameStateManager.GameTurn);
    }

    [Fact]
    public void TheFpsCounterShowsFramesPerSecond()
    {
        var host = new Host(1);
        host.Do("wait 40");
        Assert.StartsWith("60.00 FPS", host.Scene.Fps.text);
        // The counter still reads 60.00 FPS after a stretch at time scale 0 once time runs at
        // scale 1 again.
        Time.timeScale = 0;
        host.Do("wait 5");
        Time.timeScale = 1;
        host.Do("wait 40");
        Assert.StartsWith("60.00 FPS", host.Scene.Fps.text);
    }

    [Fact]
    public void TheTitleImageIsScaledToItsAreasWidth()
    {
        var host = new Host(1);
        // a 256x64 image in a 600x300 area: 256 * (300/600) / 64
        Assert.Equal(2f, host.Scene.TitleImage.rectTransform.localScale.x);
        var blank = new GameObject("No sprite yet").AddComponent<UnityEngine.UI.Image>();
        Assert.Equal("", Errors(() => blank.gameObject.AddComponent<ScaleImageToWidth>())); // an image with no sprite yet is left as it is
    }
}

/*
 * Plays whole turns through Host.Do, with the same text commands as the console program, and
 * checks the player, cells, actors, turn count and screen text afterwards. Start builds a started
 * game and stores the player's start cell in static x and y. Tests place things relative to that
 * cell, so they depend on the layout seed 1 gives. Acquire adds an item by publishing
 * PlayerAcquiresInventory instead of walking to a powerup.
 */
using Xunit;

[Collection("Engine")]
public class JobTests
{
    static Host host;
    static int x, y;

    static void Start(int seed = 1)
    {
        host = Play.Started(seed);
        x = Play.Player.X;
        y = Play.Player.Y;
    }

    static void Acquire(Item item)
    {
        MetagameEvents.PlayerAcquiresInventory.Publish(new GameEventArgs<Item>(item));
    }

    [Fact]
    public void ABlockedStepOpensADoorThenPushesACrateThenJumpsAnObstacle()
    {
        Start();
        // A crate stands right of the start, so one step right moves the player by one and pushes
        // the crate on to x + 2.
        host.Do("right");
        Assert.Equal(x + 1, Play.Player.X);
        Assert.Equal("crate", ActorManager.Instance.GetActor(x + 2, y).Name);

        host.Do("left");
        host.Do("left");
        Assert.Equal(x - 2, Play.Player.X);

        // Find picks a door with a free, passable cell to its west, and the player is set there.
        // The first step right only opens the door; the second walks into it.
        var door = Play.Find((c, cx, cy) => c.interactor == "door" && Play.Cell(cx - 1, cy).passable && ActorManager.Instance.GetActor(cx - 1, cy) == null);
        Play.Place(door.iX - 1, door.iY);
        host.Do("right");
        Assert.Equal(door.iX - 1, Play.Player.X);
        Assert.True(Play.Cell(door.iX, door.iY).passable);
        host.Do("right");
        Assert.Equal(door.iX, Play.Player.X);

        Play.Lay(door.iX, door.iY, 1, 0, "@C.#.");
        // With push distance 3, the crate just east of the player moves only one cell, to door.iX
        // + 2. finally puts the distance back to 1 even if the step throws.
        Settings.GameplayPushDistance = 3;
        try { host.Do("right"); }
        finally { Settings.GameplayPushDistance = 1; }
        Assert.Equal("crate", ActorManager.Instance.GetActor(door.iX + 2, door.iY).Name); // a longer push stops at the wall
    }

    [Fact]
    public void AfterEachActionAirFlowsAndTheTurnCountGoesUp()
    {
        Start();
        // The cell two below the start is emptied. After one move, air has flowed back into it,
        // the turn count is 1, and the phase is back to PlayerIdling.
        Play.Cell(x, y - 2).Air = 0;
        host.Do("up");
        Assert.True(Play.Cell(x, y - 2).Air > 0);
        Assert.Equal(1, GameStateManager.GameTurn);
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
    }

    [Fact]
    public void OnAnAirlessCellThePlayerLosesOxygenThenHealth()
    {
        Start();
        // The hull breach is on the player's own cell. The first turn takes the last unit of
        // oxygen while health stays 3; the second turn costs one health.
        Play.Cell(x, y).MakeHullBreach();
        Play.Player.SetOxygen(1);
        host.Do("fill");
        Assert.Equal(new[] { 0, 3 }, new[] { Play.Player.Oxygen, Play.Player.Health });
        host.Do("fill");
        Assert.Equal(new[] { 0, 2 }, new[] { Play.Player.Oxygen, Play.Player.Health });
        Assert.Contains("Health 2 Oxygen 0", host.Screen());
    }

    [Fact]
    public void AHullBreachSucksTheAirOutOfItsNeighbours()
    {
        Start();
        Play.Cell(x, y - 1).MakeHullBreach();
        host.Do("up");
        Assert.True(Play.Cell(x, y - 2).Air < Settings.FullAirAmount);
    }

    [Fact]
    public void AnActorBesideOpenSpaceIsSuckedOutAndDrifts()
    {
        Start();
        // Two hits on the hull cell at x 0 of the start row open it to space. A player placed
        // there is pulled one cell further out each turn, to x -1 and then x -2.
        Play.Cell(0, y).DamageCell();
        Play.Cell(0, y).DamageCell();
        Play.Place(0, y);
        host.Do("fill");
        Assert.Equal(-1, Play.Player.X);
        host.Do("fill");
        Assert.Equal(-2, Play.Player.X);
    }

    [Fact]
    public void VentMovesOxygenFromTheTankAndPassesWhenItIsEmpty()
    {
        Start();
        // One vent leaves 29 in the tank. With an empty tank, Pass takes the Vent button's place,
        // yet the vent command still spends a turn, bringing the count to 2.
        host.Do("vent");
        Assert.Equal(29, Play.Player.Oxygen);
        Assert.Contains("[Vent Air]", host.Screen());

        Play.Player.SetOxygen(0);
        host.Do("vent");
        Assert.Equal(0, Play.Player.Oxygen);
        Assert.Equal(2, GameStateManager.GameTurn);
        Assert.Contains("Oxygen 0 [Pass]", host.Screen());
    }

    [Fact]
    public void FillTakesAirIntoTheTankUntilItIsFull()
    {
        Start();
        // After a step up, the player stands on (x, y + 1). Fill moves one unit from that cell
        // into the tank, leaving the cell at 1; after that the Fill button is gone and a second
        // fill leaves the tank at 21.
        Play.Player.SetOxygen(20);
        host.Do("up");
        Assert.Contains("[Vent Air] [Fill Air]", host.Screen());
        host.Do("fill");
        Assert.Equal(21, Play.Player.Oxygen);
        Assert.Equal(1, Play.Cell(x, y + 1).Air);
        Assert.Contains("[Vent Air] [Pass]", host.Screen());
        host.Do("fill");
        Assert.Equal(21, Play.Player.Oxygen);
    }

    [Fact]
    public void ThrustJumpsToALitCellForThreeOxygen()
    {
        Start();
        // Thrust lights x - 2 on the start row, and cancel clears it and returns to idling. A tap
        // on unlit x - 1 does nothing; a tap on x - 2 jumps there, leaves 27 oxygen and ends the
        // turn.
        host.Do("thrust");
        Assert.True(Play.Lit(x - 2, y));
        host.Do("cancel");
        Assert.False(Play.Lit(x - 2, y));
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);

        host.Do("thrust");
        host.Do("tap " + (x - 1) + " " + y);
        Assert.Equal(x, Play.Player.X);
        host.Do("tap " + (x - 2) + " " + y);
        Assert.Equal(new[] { x - 2, 27, 1 }, new[] { Play.Player.X, Play.Player.Oxygen, GameStateManager.GameTurn });

        // At 1 oxygen, after one turn the Thrust button is no longer offered.
        Play.Player.SetOxygen(1);
        host.Do("fill");
        Assert.DoesNotContain("[Thrust]", host.Screen());
    }

    [Fact]
    public void WalkingOntoAPowerupCollectsIt()
    {
        Start();
        // A step down from (1, y + 3) lands on the heart at (1, y + 2), which raises max health to
        // 4 and heals the player from 2 up to it. The teleport stands at the start's x two rows
        // up, so two steps up from the start collect it.
        Play.Place(1, y + 3);
        Play.Player.SetHealth(2, DamageType.Physical);
        host.Do("down");
        Assert.Equal(new[] { 4, 4 }, new[] { Play.Player.MaxHealth, Play.Player.Health });

        Play.Place(x, y);
        host.Do("up");
        host.Do("up");
        Assert.Equal(1, Play.Player.GetInventoryCountFor(Item.Teleport));
        Assert.Contains("[Inventory] [Teleport]", host.Screen());
    }

    [Fact]
    public void TheKnifeHitsATappedLitTargetAndEndsTheTurn()
    {
        Start();
        // Acquire brings the knives to two, with the one the player already has, as the hourglass
        // test shows. One throw spends a knife, leaves the hostile at x, y - 3 on 1 health, and
        // ends the turn.
        Acquire(Item.Knife);
        host.Do("item Knife");
        Assert.True(Play.Lit(x, y - 3));
        host.Do("tap " + x + " " + (y - 3));
        Assert.Equal(1, ActorManager.Instance.GetActor(x, y - 3).Health);
        Assert.Equal(1, Play.Player.GetInventoryCountFor(Item.Knife));
        Assert.Equal(1, GameStateManager.GameTurn);
        Assert.Contains("[Inventory] [Knife]", host.Screen());
    }

    [Fact]
    public void TheBombHitsThreeByThreeAndTheTeleportMovesThePlayer()
    {
        Start();
        Acquire(Item.Bomb);
        Acquire(Item.Teleport);
        host.Do("item Bomb");
        // A tap at y - 2 puts the actor at y - 3 inside the 3x3 square, and it drops to 1 health.
        // The actor at x + 1 on the start row, two rows away, reads 2.
        host.Do("tap " + x + " " + (y - 2));
        Assert.Equal(1, ActorManager.Instance.GetActor(x, y - 3).Health);
        Assert.Equal(2, ActorManager.Instance.GetActor(x + 1, y).Health);
        Assert.Equal(0, Play.Player.GetInventoryCountFor(Item.Bomb));

        host.Do("item Teleport");
        // The teleport moves the player to the tapped cell. With the bomb and teleport both spent,
        // the inventory row shows no items.
        host.Do("tap " + (x + 2) + " " + (y - 1));
        Assert.Equal(new[] { x + 2, y - 1 }, new[] { Play.Player.X, Play.Player.Y });
        Assert.Contains("[Inventory]\n", host.Screen());
    }

    [Fact]
    public void HourglassIsSpentAtOnceAndCancelBacksOut()
    {
        Start();
        Acquire(Item.Hourglass);
        Acquire(Item.Knife);
        host.Do("item Knife");
        // A tap outside the knife's lit cells keeps the phase at PlayerSelectAction, and cancel
        // backs out with both knives kept.
        host.Do("tap " + (x + 1) + " " + (y + 1));
        Assert.Equal(TurnPhase.PlayerSelectAction, GameStateManager.Instance.Phase);
        host.Do("cancel");
        Assert.Equal(2, Play.Player.GetInventoryCountFor(Item.Knife));
        host.Do("item Knife");
        var unnamed = new UnityEngine.GameObject("Button cancel"); // no payload: the button's name gives it
        unnamed.AddComponent<UnityEngine.UI.Image>();
        var button = unnamed.AddComponent<MonoActionButton>();
        button.Payload = "";
        // Pressing this button returns to idling, just as the cancel command did.
        button.OnPress();
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
        Assert.Contains("[Inventory] [Knife] [Hourglass]", host.Screen());

        // Choosing the hourglass uses it at once, with no tap: one turn passes and it leaves the
        // inventory.
        host.Do("item Hourglass");
        Assert.Equal(0, Play.Player.GetInventoryCountFor(Item.Hourglass));
        Assert.Equal(1, GameStateManager.GameTurn);
        Assert.Contains("[Inventory] [Knife]\n", host.Screen());
    }

    [Fact]
    public void HoldingOnAHostileActorLightsItsAttackRange()
    {
        Start();
        // The sprite on the player's cell is cleared so the test can see the hold set it again.
        // Holding on the actor at x + 1 does so without leaving idling. Holding on the one at y -
        // 3 switches to PlayerSelectAction and lights x, y - 1 but not x + 1, y - 2.
        Play.Cell(x, y).Cell.spriteRenderer.sprite = null;
        host.Do("hold " + (x + 1) + " " + y);
        Assert.NotNull(Play.Cell(x, y).Cell.spriteRenderer.sprite);
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
        host.Do("hold " + x + " " + (y - 3));
        Assert.Equal(TurnPhase.PlayerSelectAction, GameStateManager.Instance.Phase);
        Assert.True(Play.Lit(x, y - 1));
        Assert.False(Play.Lit(x + 1, y - 2));
    }

    [Fact]
    public void SteppingOntoTheExitStartsALargerShip()
    {
        Start();
        int width = SpaceshipManager.Instance.Spaceship.Width;
        var exit = Play.Find((c, cx, cy) => c.interactor == "exit");
        // The player is set just west of the exit. One step right starts level 2 on a wider ship,
        // back in idling.
        Play.Place(exit.iX - 1, exit.iY);
        host.Do("right");
        Assert.Equal(2, GameStatsManager.Instance.CurrentLevel);
        Assert.True(SpaceshipManager.Instance.Spaceship.Width > width);
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
    }

    [Fact]
    public void DeathShowsTheGameoverPanelWhoseButtonLeadsToANewGame()
    {
        Start();
        // With fire on the player's cell and 1 health, one turn kills the player and shows the
        // gameover panel. Its button leads to the title, and start begins a new game at 3 health.
        Play.Cell(x, y).Fire = true;
        Play.Player.SetHealth(1, DamageType.Physical);
        host.Do("fill");
        Assert.True(host.Scene.Gameover.activeInHierarchy);
        host.Do("gameover");
        Assert.True(host.Scene.Title.activeInHierarchy);
        host.Do("start");
        Assert.Equal(GameState.Gameplay, GameStateManager.Instance.CurrentState);
        Assert.Equal(3, Play.Player.Health);
    }
}

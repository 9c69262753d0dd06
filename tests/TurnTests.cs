/*
 * Subscribes to NextTurnPhase and records each phase, to check that one player step runs the whole
 * turn in order and ends idling in the next turn. It also checks that a move made while choosing a
 * jump target publishes no phase.
 */
using System.Collections.Generic;
using Xunit;
using static Play;

[Collection("Engine")]
public class TurnTests
{
    static List<TurnPhase> RecordPhases()
    {
        var phases = new List<TurnPhase>();
        MetagameEvents.NextTurnPhase.Subscribe(GameEventHelper.GetValidSubscriberID(), a => phases.Add(a.Value));
        return phases;
    }

    [Fact]
    public void AStepRunsEveryPhaseOfTheTurnInOrderAndItsEndStartsTheNextTurn()
    {
        var host = Started(6);
        int turn = GameStateManager.GameTurn;
        var alien = ActorManager.Instance.AllActors.Find(a => a.IsHostile);
        // The alien is marked done before the step, so the flags read false afterwards only if the
        // turn cleared them.
        alien.Brain.IsDoneMisbehaving = true;
        var phases = RecordPhases();
        host.Do("up");
        Assert.False(alien.IsDoneMoving || alien.Brain.IsDoneAttacking || alien.IsDoneMisbehaving);
        Assert.Equal(new[] {
            TurnPhase.PlayerMovement, TurnPhase.PlayerLateAction, TurnPhase.EnvironmentAction, TurnPhase.EnvironmentSinking,
            TurnPhase.MonstersAction, TurnPhase.MonstersMove, TurnPhase.MonstersLateAction, TurnPhase.Oxygen,
            TurnPhase.OxygenMovement, TurnPhase.Fire, TurnPhase.Burning, TurnPhase.Ending, TurnPhase.TurnIsOver,
            TurnPhase.Beginning, TurnPhase.PlayerIdling }, phases);
        // One step advances GameTurn by exactly one.
        Assert.Equal(turn + 1, GameStateManager.GameTurn);
        Assert.Equal(TurnPhase.PlayerIdling, GameStateManager.Instance.Phase);
    }

    [Fact]
    public void AMoveWhileChoosingAJumpTargetIsRefused()
    {
        Started(6);
        // Choosing jump targets puts the phase in PlayerSelectAction.
        TargettingOverlayHelper.SetupJumpTargets();
        Assert.Equal(TurnPhase.PlayerSelectAction, GameStateManager.Instance.Phase);
        var phases = RecordPhases();
        // The move publishes no phase and leaves the phase where it was.
        Player.DoAbility(Ability.move);
        Assert.Empty(phases);
        Assert.Equal(TurnPhase.PlayerSelectAction, GameStateManager.Instance.Phase);
    }
}

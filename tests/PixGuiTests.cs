/*
 * Tests three PixGUI widgets through the Stage harness, which makes windows, runs frames, presses
 * keys, clicks buttons and reads back what is shown: a window of clickable lines, a keyboard
 * selection window and a text area that types its text out. Each test starts with Engine.Reset,
 * and the "Engine" collection keeps these tests from running at the same time as the other engine
 * tests.
 */
using System.Collections.Generic;
using PixGUI;
using UnityEngine;
using Xunit;
using static PixGUI.TextArea.ContentType;

[Collection("Engine")]
public class PixGuiTests
{
    [Fact]
    public void ClickOnAClickableLineHandsThatLineToAccept()
    {
        Engine.Reset();
        var window = Stage.Make<ClicklineWindow>();
        var accepted = new List<string>();
        window.Accept = accepted.Add;
        Stage.Frames();
        window.AddLine("Repair", true);
        window.AddLine("Locked", false);
        window.AddLine("Vent", true);
        // Every button found is clicked, yet only the lines added with true reach Accept. The
        // shown text brackets exactly those lines.
        foreach (var button in Stage.Buttons(window)) Stage.Click(button);
        Assert.Equal("[Repair]\nLocked\n[Vent]", Stage.Shown(window));
        Assert.Equal(new[] { "Repair", "Vent" }, accepted);

        // With null as the second argument no extra line appears above "Seal". Accepted keeps
        // growing across calls, so Seal lands at index 2.
        window.SetAllLines(new List<string> { "Seal" }, null);
        Stage.Frames();
        foreach (var button in Stage.Buttons(window)) Stage.Click(button);
        Assert.Equal("[Seal]", Stage.Shown(window));
        Assert.Equal("Seal", accepted[2]);
    }

    [Fact]
    public void ArrowsMoveTheCursorWithinMinSelectionAndReturnAcceptsItsLine()
    {
        Engine.Reset();
        var window = Stage.Make<SelectionWindow>(w => { w.Cursor = ">"; w.MinSelection = 1; });
        var accepted = new List<string>();
        window.Accept = accepted.Add;
        window.SetAllLines(new List<string> { "Attack", "Defend", "Flee" }, "Choose");
        // Index 0 is the "Choose" line, so 1 is Attack. Up stays on 1 because of MinSelection, and
        // Return accepts Attack. Down, Down moves to Flee at 3, the third Down stays on the last
        // line, and Return accepts Flee.
        window.SelectedLine = 1;
        Stage.Frames();
        foreach (var key in new[] { KeyCode.UpArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return })
            Stage.Press(key);
        Assert.Equal("Choose\nAttack\nDefend\n>Flee\n", window.Text);
        Assert.Equal(new[] { "Attack", "Flee" }, accepted);
    }

    [Fact]
    public void TextTypesOutOverFramesAndPauseWaitsForAKey()
    {
        Engine.Reset();
        var window = Stage.Make<TextArea>(w => { w.NumLines = 3; w.CharacterDelay = 0.1f; });
        window.AddContent(Text, "Hi");
        window.AddContent(Pause, null);
        window.AddContent(Text, "Yo");
        // Eight frames give the first character but not the second.
        Stage.Frames(8);
        Assert.Equal("H\n\n\n", window.Text);
        // Far more frames than "Hi" needs still show no "Yo", because the Pause holds the rest
        // back until a key is pressed.
        Stage.Frames(120);
        Assert.Equal("Hi\n\n\n", window.Text);
        Stage.Press(KeyCode.Return);
        Stage.Frames(20);
        Assert.Equal("Hi\nYo\n\n", window.Text);
    }
}

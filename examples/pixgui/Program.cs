// Builds each PixGUI window on the stand-in, drives it as a user would and prints what it shows.
using System;
using System.Collections.Generic;
using PixGUI;
using UnityEngine;
using static PixGUI.TextArea.ContentType;

// Prints the step label padded to 20 characters, then the window's shown text on one line with
// newlines turned into |, then its RectTransform size.
void Show(string step, Window w)
{
    var size = w.GetComponent<RectTransform>().sizeDelta;
    Console.WriteLine($"  {step,-20} {Stage.Shown(w).TrimEnd('\n').Replace("\n", " | ")}   ({size.x} x {size.y})");
}

// Compares the shown text after each frame with the text before it and prints only changes,
// stamped with game time. Exactly the given number of frames runs.
void Watch(Window w, int frames) // runs frames, shows each change
{
    for (string last = Stage.Shown(w); frames-- > 0; last = Stage.Shown(w))
    {
        Stage.Frames();
        if (Stage.Shown(w) != last) Show($"t={Time.time:0.00}s", w);
    }
}

// Each key goes through Stage.Press, one frame held and one released, and the window is printed
// after it.
void Keys(Window w, params KeyCode[] keys)
{
    foreach (var key in keys) { Stage.Press(key); Show(key.ToString(), w); }
}

Console.WriteLine("== Window, MultilineWindow");
Engine.Reset();
var window = Stage.Make<Window>();
window.Text = "Hull breach!"; Show("Text", window);
window.Text = "Hull breach!\nSeal bay 2"; Show("Text", window);
var multi = Stage.Make<MultilineWindow>();
Stage.Frames();
multi.AddLine("Oxygen 80%"); Show("AddLine", multi);
multi.AddLine("Fire in bay 2"); Show("AddLine", multi);
multi.SetLine(0, "Oxygen 75%"); Show("SetLine 0", multi);
multi.SetAllLines(new List<string> { "Crew 3", "Hull 90%", "Fuel 40%" }, "Status"); Show("SetAllLines + title", multi);

Console.WriteLine("== ClicklineWindow");
Engine.Reset();
var click = Stage.Make<ClicklineWindow>();
click.Accept = line => Console.WriteLine("  Accept: " + line);
Stage.Frames();
click.AddLine("Repair hull", true);
click.AddLine("Locked door", false);
click.AddLine("Vent air", true);
Show("AddLine x3", click);
var buttons = Stage.Buttons(click);
// Stage.Click passes over a button that is not active and enabled, so such a line prints no
// Accept.
for (int i = 0; i < buttons.Count; i++) { Console.WriteLine("  click line " + i); Stage.Click(buttons[i]); }
click.GoWide(); Show("GoWide", click);
click.GoSkinny(); Show("GoSkinny", click);
click.ClearLines(); Stage.Frames(); Show("ClearLines", click);

Console.WriteLine("== SelectionWindow, MinSelection 1");
Engine.Reset();
// The inspector action runs while the object is still inactive, so these values are in place
// before the window wakes.
var select = Stage.Make<SelectionWindow>(w => { w.Cursor = "> "; w.CursorPadding = "  "; w.MinSelection = 1; });
select.Accept = line => Console.WriteLine("  Accept: " + line);
select.Cancel = () => Console.WriteLine("  Cancel");
select.SetAllLines(new List<string> { "Attack", "Defend", "Flee" }, "Choose:");
select.SelectedLine = 1;
Stage.Frames(); Show("SetAllLines", select);
// Arrow moves, then Return, Space and Escape, with the window printed after each key, show how the
// cursor and the Accept and Cancel callbacks respond.
Keys(select, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.UpArrow,
    KeyCode.Return, KeyCode.UpArrow, KeyCode.Space, KeyCode.Escape);

Console.WriteLine("== SelectionWindow, two columns, BlinkSpeed 0.5");
Engine.Reset();
var grid = Stage.Make<SelectionWindow>(w => { w.Cursor = "> "; w.CursorPadding = "  "; w.DualColumn = true; w.ColumnWidth = 10; w.BlinkSpeed = 0.5f; });
grid.SetAllLines(new List<string> { "Laser", "Shield", "Repair", "Scan" }, null);
grid.SelectedLine = 0;
Stage.Frames(); Show("SetAllLines", grid);
Keys(grid, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.UpArrow);
// Sixty frames with no input, to print any change that BlinkSpeed brings.
Watch(grid, 60);

Console.WriteLine("== TextArea, 3 lines, CharacterDelay 0.1");
Engine.Reset();
var area = Stage.Make<TextArea>(w => { w.NumLines = 3; w.CharacterDelay = 0.1f; w.Cursor = "v"; w.BlinkSpeed = 0.25f; });
area.SpecialEventOccured = payload => Console.WriteLine("  Special: " + payload);
// Content is queued in order: text, pauses, a Special with payload alarm, a Clear and more text.
area.AddContent(Text, "Fire!");
area.AddContent(Text, "Vent it");
area.AddContent(Pause, null);
area.AddContent(Text, "Done.");
area.AddContent(Special, "alarm");
area.AddContent(Pause, null);
area.AddContent(Clear, null);
area.AddContent(Text, "Calm");
area.AddContent(Pause, null);
Watch(area, 150);
// Each key is pressed and then watched for changes, except Escape, which comes last without
// watching.
Keys(area, KeyCode.Return); Watch(area, 60);
Keys(area, KeyCode.Space); Watch(area, 60);
Keys(area, KeyCode.Escape);

/*
 * Turns typed commands into player input for the game and returns the screen as text. Do splits a
 * line and picks a key, a button click, a mouse tap or hold on a ship cell, or a run of frames.
 * Each input is put on UnityEngine.Input for its frames and released, and then Settle runs frames
 * until the game waits again. Waiting means either no gameplay, or a player idle or select phase
 * with no MoveToTween left in the scene. Buttons are looked up by command word in the Scene's
 * Buttons and are clicked only while they are active in the hierarchy.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: runs the frames and turns each typed command into the keys, clicks and button
/// presses a player makes, then prints the screen as text.
/// </summary>
public class Host
{
    public readonly Scene Scene;
    /// <summary>
    /// The most game seconds one Settle may run, so a game that never returns to the player still
    /// gives back control.
    /// </summary>
    const float Cap = 10f;

    public Host(int seed)
    {
        Scene = new Scene(seed);
        // Settles once, so the first Screen already shows the game waiting for a command.
        Settle();
    }

    /// <summary>Carries out one command; returns the screen, or why the command can't be done.</summary>
    public string Do(string line)
    {
        // Runs of spaces count as one. An empty or all-space line gives an empty string and runs
        // no frame.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "up": return Key(KeyCode.UpArrow);
            case "down": return Key(KeyCode.DownArrow);
            case "left": return Key(KeyCode.LeftArrow);
            case "right": return Key(KeyCode.RightArrow);
            case "escape": return Key(KeyCode.Escape);
            case "cancel":
                // The sidebar's cancel button is tried first, then the inventory's. With neither
                // visible, the reply names item cancel.
                return Visible("cancel") ? Click("cancel") : Click("item cancel");
            case "start": case "vent": case "fill": case "thrust": case "gameover":
                return Click(words[0]);
            // NAME is the Buttons key, which for items is the capitalised name, as in item Knife.
            case "item": return words.Length == 2 ? Click(words[1]) : "usage: item NAME";
            case "tap": case "hold":
                int x, y;
                // Both coordinates must parse as whole numbers, so tap 3 alone gives usage: tap X
                // Y.
                if (words.Length != 3 || !int.TryParse(words[1], out x) || !int.TryParse(words[2], out y)) return "usage: " + words[0] + " X Y";
                return Mouse(x, y, words[0] == "hold");
            case "wait":
                int frames;
                if (words.Length != 2 || !int.TryParse(words[1], out frames)) return "usage: wait N";
                // Runs exactly N frames with no Settle. Zero or a negative N runs none and just
                // prints.
                for (int i = 0; i < frames; i++) Engine.Frame();
                return Screen();
            case "show": return Screen();
            case "air": return Map(true);
            default: return "unknown command: " + words[0];
        }
    }

    string Key(KeyCode key)
    {
        // The key is held for one frame only and released before settling, so the game sees one
        // press.
        UnityEngine.Input.HeldKeys.Add(key);
        Engine.Frame();
        UnityEngine.Input.HeldKeys.Remove(key);
        Settle();
        return Screen();
    }

    bool Visible(string command)
    {
        Button button;
        // Uses activeInHierarchy, so a button under a hidden panel counts as hidden too.
        return Scene.Buttons.TryGetValue(command, out button) && button.gameObject.activeInHierarchy;
    }

    string Click(string command)
    {
        if (!Visible(command)) return "no visible button: " + command;
        // as Unity's event system does, an error in a click's handler is logged and the game goes on
        try { Scene.Buttons[command].onClick.Invoke(); }
        catch (Exception e) { Debug.LogError(e); }
        Settle();
        return Screen();
    }

    string Mouse(int x, int y, bool hold)
    {
        var ship = SpaceshipManager.Instance == null ? null : SpaceshipManager.Instance.Spaceship;
        if (ship == null || ship.GetCell(x, y).Cell == null) return "no cell at " + x + " " + y;
        UnityEngine.Input.mousePosition = ship.GetCell(x, y).Cell.transform.position;
        UnityEngine.Input.MouseHeld = true;
        Engine.Frame();
        if (hold)
            for (float end = Time.time + Scene.Input.holdDelay + 0.1f; Time.time < end; ) Engine.Frame();
        UnityEngine.Input.MouseHeld = false;
        Settle();
        return Screen();
    }

    /// <summary>
    /// Runs frames until the game waits for the player again, or the cap of game time passes; then one
    /// more, so that what the last frame made has started.
    /// </summary>
    public void Settle()
    {
        float end = Time.time + Cap;
        // A do-while, so at least one frame runs even when the game already waits.
        do Engine.Frame();
        while (!Waiting() && Time.time < end);
        Engine.Frame();
    }

    static bool Waiting()
    {
        var game = GameStateManager.Instance;
        // Idle outside gameplay, as on the title or gameover, or in the two player phases. Any
        // MoveToTween still in the scene keeps Settle running.
        bool idle = game.CurrentState != GameState.Gameplay || game.Phase == TurnPhase.PlayerIdling || game.Phase == TurnPhase.PlayerSelectAction;
        return idle && UnityEngine.Object.FindObjectOfType(typeof(MoveToTween)) == null;
    }

    public string Screen()
    {
        var game = GameStateManager.Instance;
        var text = new StringBuilder();
        text.AppendFormat("state {0} | phase {1} | level {2} | turn {3}\n", game.CurrentState, game.Phase,
            GameStatsManager.Instance.CurrentLevel, GameStateManager.GameTurn);
        // Only active panels print. Contents skips nested panels, so Inventory under Play screen
        // gets its own line.
        foreach (var panel in Scene.Panels.Where(p => p.activeInHierarchy))
            text.AppendFormat("[{0}]{1}\n", panel.name, Contents(panel.transform));
        text.AppendFormat("FPS: {0}\n", Scene.Fps.text);
        if (game.CurrentState == GameState.Gameplay) text.Append(Map(false));
        return text.ToString();
    }

    string Contents(Transform parent)
    {
        var text = new StringBuilder();
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i).gameObject;
            if (!child.activeSelf || Scene.Panels.Contains(child)) continue;
            var button = child.GetComponent<Button>();
            var label = child.GetComponent<Text>();
            // A button prints as its first child Text in brackets, a label prints plainly, and any
            // other object prints through its own children.
            if (button != null) text.AppendFormat(" [{0}]", button.GetComponentInChildren<Text>().text);
            else if (label != null) text.Append(" " + label.text);
            else text.Append(Contents(child.transform));
        }
        return text.ToString();
    }

    /// <summary>The ship, one character a cell, top row first: its air, or what stands on it.</summary>
    public string Map(bool air)
    {
        var ship = SpaceshipManager.Instance.Spaceship;
        if (ship == null) return "no ship\n";
        // The three spaces line up with the two-digit row number and its space. Columns show x mod
        // 10, so column 12 reads 2.
        var text = new StringBuilder("   ");
        for (int x = 0; x < ship.Width; x++) text.Append(x % 10);
        text.Append('\n');
        for (int y = ship.Height - 1; y >= 0; y--)
        {
            text.AppendFormat("{0,2} ", y);
            for (int x = 0; x < ship.Width; x++) text.Append(air ? Air(ship.GetCell(x, y)) : Symbol(ship.GetCell(x, y), x, y));
            text.Append('\n');
        }
        return text.ToString();
    }

    static char Air(CellInfo cell)
    {
        if (cell.CellType == CellType.outerSpace) return ' ';
        // Air 0 to 9 prints as its digit, above 9 as +, and below 0 as -, so air 12 gives +.
        return cell.Air < 0 ? '-' : cell.Air > 9 ? '+' : (char)('0' + cell.Air);
    }

    static char Symbol(CellInfo cell, int x, int y)
    {
        // Checks run in this order, so an actor hides fire or a highlight under it: player @,
        // other actor its capitalised first letter, highlighted tile ?, fire *, interactor +,
        // outer space blank, then . for passable and # otherwise.
        var actor = ActorManager.Instance.GetActor(x, y);
        if (actor != null && actor == ActorManager.Instance.Player) return '@';
        if (actor != null) return char.ToUpper(actor.Name[0]);
        if (cell.Cell != null && cell.Cell.State == TileState.Highlighted) return '?';
        if (cell.Fire) return '*';
        if (!string.IsNullOrEmpty(cell.interactor)) return '+';
        if (cell.CellType == CellType.outerSpace) return ' ';
        return cell.passable ? '.' : '#';
    }
}

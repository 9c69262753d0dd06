// Builds the PixGUI windows on the Unity stand-in as a scene would hold them, and gives them
// what a user gives: frames, key presses, clicks. Used by the example and by tests/PixGuiTests.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PixGUI;
using UnityEngine;
using UnityEngine.UI;

public static class Stage
{
    /// <summary>A window: an Image with a child Text. Its fields are set before Awake, as the inspector's are.</summary>
    public static T Make<T>(Action<T> inspector = null) where T : Window
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.AddComponent<Image>();
        Child(go, "Text").AddComponent<Text>();
        var window = go.AddComponent<T>();
        if (window is MultilineWindow) Set(window, "TextLines", new string[0]);
        if (window is ClicklineWindow)
        {
            var prefab = new GameObject("Button");
            prefab.AddComponent<Button>();
            prefab.AddComponent<Image>();
            Child(prefab, "Text").AddComponent<Text>();
            Set(window, "ButtonPrefab", prefab);
            Set(window, "Buttons", new GameObject[0]);
        }
        inspector?.Invoke(window);
        go.SetActive(true);
        return window;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Frames(int count = 1) { for (int i = 0; i < count; i++) Engine.Frame(); }

    /// <summary>A key held for one frame, then released for one.</summary>
    public static void Press(KeyCode key)
    {
        Input.HeldKeys.Add(key);
        Engine.Frame();
        Input.HeldKeys.Remove(key);
        Engine.Frame();
    }

    /// <summary>A ClicklineWindow's line buttons, in order.</summary>
    public static List<Button> Buttons(ClicklineWindow window)
    {
        var t = window.transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Button>()).Where(b => b).ToList();
    }

    /// <summary>A click, as Unity's event system gives it: only an active, enabled button takes it.</summary>
    public static void Click(Button button) { if (button.isActiveAndEnabled) button.onClick.Invoke(); }

    /// <summary>What the window shows: its Text, or for a ClicklineWindow its buttons ([clickable]).</summary>
    public static string Shown(Window window)
    {
        if (!(window is ClicklineWindow c)) return window.Text;
        return string.Join("\n", Buttons(c).Select(b => string.Format(b.enabled ? "[{0}]" : "{0}", b.GetComponentInChildren<Text>().text)));
    }
}

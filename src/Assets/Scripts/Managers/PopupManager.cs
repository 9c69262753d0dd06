/*
 * Shows message lines followed by a blank spacer and one or two choice lines chosen by style.
 * Start wires the window's Accept callback and hides the window. Accepting hides it again and
 * forwards the string the window reports to the Accepted delegate. Only the OK style uses the
 * narrow layout.
 */
using System;
using PixGUI;
using UnityEngine;
using Vexe.Runtime.Extensions;

public class PopupManager : CommandMonoBehaviour
{
    public static PopupManager Instance;

    [SerializeField] ClicklineWindow ui;

    /// <summary>
    /// Invoked once per accept; when it is null, accepting only hides the window.
    /// </summary>
    public Action<string> Accepted;

    public enum PopupStyle { OK, AwesomeWide, EquipWide, ReplaceWide, ReplaceRecommendedWide }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ui.Accept = msg => onAccept(msg);
        ui.gameObject.SetActive(false);
    }

    public void Popup(string[] msg, PopupStyle style)
    {
        // Clears the previous lines so that repeated popups do not accumulate.
        ui.ClearLines();
        for (int q = 0; q < msg.Length; q++)
        {
            ui.AddLine(msg[q], false);
        }

        //spacer
        ui.AddLine(string.Empty, false);

        //buttons
        switch (style)
        {
            case PopupStyle.OK:
                ui.AddLine("Okay", true);
                break;

            case PopupStyle.AwesomeWide:
                ui.AddLine("Awesome!", true);
                break;

            case PopupStyle.EquipWide:
                ui.AddLine("Equip it!", true);
                break;

            case PopupStyle.ReplaceWide:
                ui.AddLine("Yes, replace it", true);
                // The two Replace styles differ only in which answer carries "(recommended)".
                ui.AddLine("No, discard it (recommended)", true);
                break;

            case PopupStyle.ReplaceRecommendedWide:
                ui.AddLine("Yes, replace it (recommended)", true);
                ui.AddLine("No, discard it", true);
                break;
        }

        if (style == PopupStyle.OK)
            ui.GoSkinny();
        else
            ui.GoWide();

        ui.gameObject.SetActive(true);
    }

    void onAccept(string msg)
    {
        ui.gameObject.SetActive(false);

        if (Accepted != null)
            Accepted(msg);
    }
}

/*
 * Shows a question panel with a title, a description and up to four reusable answer buttons. Awake
 * builds the fixed pool of four buttons from the prefab and subscribes to game state transitions.
 * ClearButtons hides every button, AddButton fills the first hidden one, and each click is
 * forwarded as that button's payload through buttonClickedEvent. Any state other than GainAbility
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Questions : CommandMonoBehaviour
{
    public delegate void ButtonClicked(string payload);
    public event ButtonClicked buttonClickedEvent;

    public QuestionButton buttonPrefab;
    public Transform buttonAnchor;
    public Text titleText;
    public Text descriptionText;

    bool _visible = false;
    bool _smallFont = false;
    int _fontSize;

    public bool Visible
    {
        get { return _visible; }
        set
        {
            _visible = value;
            gameObject.SetActive(value);
        }
    }

    public bool SmallFont
    {
        get { return _smallFont; }
        set
        {
            _smallFont = value;

            // Cached so that AddButton applies the same size to buttons it fills later.
            _fontSize = _smallFont ? Settings.UIButtonFontSmall : Settings.UIButtonFontLarge;

            // Relies on Awake having filled the array; before that every entry is null.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].captionText.fontSize = _fontSize;
            }
        }
    }

    QuestionButton[] buttons = new QuestionButton[4];

    public int MaxNumButtons
    {
        get { return buttons.Length; }
    }

    public void SetText(string title, string description)
    {
        titleText.text = title;
        descriptionText.text = description;
    }

    public void ClearButtons()
    {
        for( int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.SetActive(false);
        }
    }

    public void AddButton(string caption, string payload, string image)
    {
        for (int i = 0; i < buttons.Length; i++ )
        {
            QuestionButton button = buttons[i];
            // A hidden button counts as free, so ClearButtons must run before all four can be
            // reused; otherwise a fifth AddButton only logs a warning.
            if (!button.gameObject.activeSelf)
            {
                button.caption = caption;
                button.payload = payload;
                button.image = image;
                button.gameObject.SetActive(true);

                button.captionText.fontSize = _fontSize;
                button.transform.localScale = Vector3.one;

                return;
            }
        }
        Log.Warning("Cannot find a free button to set");
    }

    private void Awake()
    {        
        // The lambda unpacks the GameState from the event args, and OnDestroy removes it through
        // the same subscriber ID.
        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, (a) => { onGameStateTransition(a.Value);  });

        for (int i = 0; i < buttons.Length; i++)
        {
            QuestionButton button = Instantiate(buttonPrefab);
            // Each button's click goes to OnButtonClicked, which raises it again for this panel's
            // listeners.
            button.buttonClickedEvent += OnButtonClicked;
            button.transform.SetParent(buttonAnchor, false);
            button.gameObject.SetActive(false);

            buttons[i] = button;
        }
    }

    void onGameStateTransition(GameState state)
    {
        if (state != GameState.GainAbility)
        {
            Visible = false;
        }
    }

    private void OnDestroy()
    {
        this.Unsubscribe(MetagameEvents.GameStateTransition);
    }

    public void OnButtonClicked(string payload)
    {
        if (buttonClickedEvent != null)
            buttonClickedEvent(payload);
    }
}

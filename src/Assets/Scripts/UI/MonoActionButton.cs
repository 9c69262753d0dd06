/*
 * A UI button that reports presses as a string payload, both to ButtonPressedEvent subscribers
 * and, from OnPress, as a metagame event. It swaps its Image between active and disabled sprites.
 * Awake fills in a missing Image from the same GameObject and a null Payload from the object name
 * before anything reads them. SetCooldown shows a "current/max" label only while a cooldown is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonoActionButton : MonoBehaviour
{
  public delegate void ButtonPressed(string payload);
  public event ButtonPressed ButtonPressedEvent;
  
  public void SetCooldown(int current, int max, bool usesCooldown)
  {
    // Skips work when neither value changed. lastUsedCooldown starts true, so a first call with
    // current 0 and usesCooldown true returns here.
    if (current == lastCooldown && usesCooldown == lastUsedCooldown) return;
    
    if (current == 0 || usesCooldown == false)
    {
      // Cool it is!
      cooldown.gameObject.SetActive(false);
    }
    else
    {
      cooldown.gameObject.SetActive(true);
      cooldown.text = string.Format("{0}/{1}", current, max);
    }

    lastCooldown = current;
    lastUsedCooldown = usesCooldown;
    Refresh();
  }

  public bool Enabled
  {
    get
    {
      return currentlyEnabled;
    }
    set
    {
      if ( currentlyEnabled != value )
      {
        currentlyEnabled = value;
        if (sprite != null)
        {
          sprite.sprite = currentlyEnabled ? ActiveSprite : DisabledSprite;
        }
      }
    }
  }
  
  public void OnPress()
  {
    // Get the payload, but if null or empty then derive it from our name
    string payload = Payload;

    if (string.IsNullOrEmpty(payload))
    {
      // A payload that is empty after Awake is derived here: an object named "Button Attack"
      // yields "Attack".
      payload = name;
      if (payload.Contains("Button "))
        payload = payload.Replace("Button ", string.Empty);
    }

    // OnPress fires whether or not the button is enabled.
    if (ButtonPressedEvent != null)
      ButtonPressedEvent(payload);

    // Send a metagame event too
    MetagameEvents.InputButtonWasPressed.Publish(new GameEventArgs<string>(payload));
  }
  
  public void Refresh()
  {
    sprite.sprite = (currentlyEnabled ? ActiveSprite : DisabledSprite);
  }
  
  void Awake()
  {
    if ( sprite == null )
    {
      sprite = this.GetComponent<UnityEngine.UI.Image>();
    }

    if ( Payload == null )
    {
      Payload = name;
    }

    if ( cooldown != null )
      cooldown.gameObject.SetActive( false );
  }
  
  void Start()
  {
    Refresh();
  }
  
  void OnMouseDown ()
  {
    // Unlike OnPress, this path checks currentlyEnabled and sends Payload without stripping
    // "Button ".
    if ( ButtonPressedEvent != null && currentlyEnabled )
      ButtonPressedEvent(Payload);
  }

  [SerializeField]
  Text cooldown;
  int lastCooldown;
  bool lastUsedCooldown = true;

  public Image sprite;
  public Sprite ActiveSprite;
  public Sprite DisabledSprite;
  public string Payload;

  [SerializeField]
  bool currentlyEnabled = true;
}

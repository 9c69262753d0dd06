/*
 * Shows the player's health as a row of icons, one per health point. Start subscribes to health,
 * new-game, load and end-game events and hides every icon. Each event then redraws from
 * ActorManager's player, and health changes redraw only for the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MonoHealthBar : CommandMonoBehaviour
{
  public List<UnityEngine.UI.Image> Icons = new List<Image>(Settings.GameplayHighestPossiblePlayerHealth);


  public void SetHealth(int max, int current)
  {
    for (int ii = 0 ; ii < Icons.Count ; ++ii )
    {
      Image curIcon = Icons[ii];
      // An icon stays active only if its index is below current, so current 3 with five icons
      // shows icons 0 to 2.
      curIcon.gameObject.SetActive(ii < current);
    }
  }

  void Start()
  {
    this.Subscribe<GameEventArgs<Actor>>(MetagameEvents.ActorHealthChanged, (a) => onActorHealthChanged(a.Value));
    this.Subscribe<GameEventArgs>(MetagameEvents.StartNewGame, (_) => onStartOrLoadGame());
    this.Subscribe<GameEventArgs>(MetagameEvents.LoadGame, (_) => onStartOrLoadGame());
    this.Subscribe<GameEventArgs<bool>>(MetagameEvents.EndGame, (a) => onEndGame(a.Value));

    // Disable every icon by default
    for (int ii = 0 ; ii < Icons.Count ; ++ii )
    {
      Icons[ii].gameObject.SetActive(false);
    }
  }

  void onActorHealthChanged(Actor actor)
  {
    if ( actor.IsPlayer() )
    {
      redraw();
    }
  }

  void onStartOrLoadGame()
  {
    redraw();
  }
  
  void onEndGame(bool playerWonTheGame)
  {
    redraw();
  }

  void redraw()
  {
    Actor player = ActorManager.Instance.Player;
    SetHealth(player.MaxHealth, player.Health);    
  }
}

using UnityEngine;

public class Effect : MonoBehaviour
{
  ///////////////////////////////////////////////
  // Properties
  ///////////////////////////////////////////////

  /// <summary>
  /// Number of frames in our animation
  /// </summary> 
  public int NumFrames = 1;

  /// <summary>
  /// True once the animation has reached its last frame
  /// </summary>
  public bool FinishedAnimating;

  /// <summary>
  /// Change the sprite name, keeping the current frame
  /// </summary>
  public string SpriteName
  {
    get
    {
      return _spriteName;
    }
    set
    {
      _spriteName = value;
      // Reassigning the current frame reloads the sprite under the new name. If that frame is at
      // or past NumFrames, nothing is reloaded.
      AnimationFrame = _animationFrame;
    }
  }

  /// <summary>
  /// Move through a sequence of frames this way
  /// </summary>
  public int AnimationFrame
  {
    get
    {
      return _animationFrame;
    }
    set
    {
      // A value past the end clamps to the last frame and sets FinishedAnimating without reloading
      // the sprite: NumFrames 4 with value 6 gives frame 3.
      if ( value >= NumFrames )
      {
        _animationFrame = NumFrames - 1;
        FinishedAnimating = true;
        return;
      }
      FinishedAnimating = false;
      _animationFrame = value;
      string fileName;
      // Multi-frame effects load effect_<name>_<frame>.png; single-frame ones load
      // effect_<name>.png.
      if ( NumFrames > 1 )
      {
        fileName = string.Format("effect_{0}_{1}.png", _spriteName, _animationFrame);
      }
      else
      {
        fileName = string.Format("effect_{0}.png", _spriteName);
      }
      Renderer.sprite = SpritesheetManager.Instance.GetSprite(fileName, "default");
    }
  }

  ///////////////////////////////////////////////
  // API
  ///////////////////////////////////////////////

  public void Reset()
  {
    // Only rewinds the counter. The sprite and FinishedAnimating keep their values until
    // AnimationFrame is next set.
    _animationFrame = 0;
  }

  public void DestroySelf()
  {
    // Returns this effect to the manager's pool instead of destroying it.
    EffectsManager.Instance.Recycle(this);
  }

  ///////////////////////////////////////////////
  // Fields and consts
  ///////////////////////////////////////////////

  public SpriteRenderer Renderer;

  private int _animationFrame;
  private string _spriteName;
}

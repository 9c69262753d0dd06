/*
 * Turns arrow keys and mouse button 0 into Listener calls each frame. Arrow keys or drags produce
 * CardinalSwipe, a press held without dragging produces Hold, and a release produces TapOrClick.
 * Across frames, anchor marks where the current drag segment began, previousPoint holds the last
 * pointer position in screen pixels, and two countdowns throttle repeated swipes and delay holds.
 * A Consume response sets ignoreInput, which stops pointer handling until release, when all state
 * resets.
 */
using System;
using UnityEngine;


public class MonoInput : MonoBehaviour
{

  public InputReceiver Listener;
  public Camera Camera;
  
  public enum InputResponse
  {
    Ignore = 0,
    Consume,
  };

  public float swipeAngleTolerance;
  public Rect validSlideArea = new Rect(0f,0f,0f,0f);
  public float minSwipeDist = 72f;
  public float moveDelay = 0.25f;
  public float holdDelay = 0.5f;
  public float lastTime;
  
  public bool honorSlideArea;

  public Vector2 startPos;
  public Point anchor;

  public bool IsCurrentlyHoldState;

  private float moveDelayCountdown, holdDelayCountdown;
  private Point previousPoint;
  private Dpad Direction;
  private bool moving;
  private bool ignoreInput;
  private bool down, swipe;

  void Update() 
  {
    if ( Listener != null )
    {
      processInput();
    }
    else
    {
      Log.Warning("Nobody is listening for MonoInput events");
    }
  }

  void Awake()
  {
    if ( Camera == null )
    {
      // Falls back to a Camera found in the scene when none is assigned.
      Camera = (Camera) FindObjectOfType(typeof(Camera));
    }
  }

  bool tapOrButton()
  {
    return Input.GetMouseButton(0);
  }

  Point tapOrButtonPosition
  {
    get
    {
      return new Point( Input.mousePosition.x, Input.mousePosition.y );
    }
  }

  void processInput()
  {
    // Ignore all of this input if we previously sent it to a handler that is concerned with it
    
    bool singleKeySlide = false;
    var control = Input.GetKey( KeyCode.RightShift ) || Input.GetKey( KeyCode.LeftShift )
      || Input.GetKey( KeyCode.RightControl ) || Input.GetKey( KeyCode.LeftControl )
        || Input.GetKey( KeyCode.RightAlt ) || Input.GetKey( KeyCode.LeftAlt);

    // NOTE: We're also not allowing the player to move by holding ctrl/alt down because that will also move the tile they're over
    // In the slide mode
    if ( Input.GetKey("down") && !control )
    {
      Direction = Dpad.South;
      singleKeySlide = true;
    }
    else if ( Input.GetKey("up") && !control )
    {
      Direction = Dpad.North;
      singleKeySlide = true;
    }
    else if ( Input.GetKey("left") && !control )
    {
      Direction = Dpad.West;
      singleKeySlide = true;
    }
    else if ( Input.GetKey("right") && !control )
    {
      Direction = Dpad.East;
      singleKeySlide = true;
    }
    
    // An arrow key takes priority: while one is held, the mouse is not read this frame.
    if (singleKeySlide )
    {
      moving = true;
      anchor = previousPoint;
      
      // The countdown starts at 0, so the first swipe fires at once. After that, one swipe fires
      // per moveDelay seconds (0.25 by default) while the key is held.
      if ( moveDelayCountdown <= 0 )
      {
        moveDelayCountdown = moveDelay;
        
        if (Listener.CardinalSwipe(Direction, Time.time) == InputResponse.Consume)
          ignoreInput = true;
        
        swipe = true;
      }
      else
      {
        // The frame interval comes from lastTime, which is stored at the end of every call.
        moveDelayCountdown -= Time.time - lastTime;
      }
    }
    else if ( tapOrButton() )
    {
      // We're down
      down = true;

      if (!ignoreInput)
      {
        // Save our last position
        previousPoint = tapOrButtonPosition;
        Point pointInWorld = Camera.ScreenToWorld( previousPoint );
        
        // Touch begin, reset the hold countdown and save the point anchor
        if ( Input.GetMouseButtonDown(0) )
        {
          // A fresh press restarts the hold timer and begins a new drag segment at the press
          // point.
          holdDelayCountdown = holdDelay;
          anchor = previousPoint;
        }
        else
        {
          double dist = previousPoint.Distance(anchor);
          // Measured in screen pixels: with minSwipeDist 72, a pointer 80 pixels from the anchor
          // counts as a drag.
          if (dist >= minSwipeDist)
          {
            Vector2 point = new Vector2( pointInWorld.X, pointInWorld.Y );
            Point anchorInWorld = Camera.ScreenToWorld( anchor );
            Vector2 previous = new Vector2( anchorInWorld.X, anchorInWorld.Y );
            
            // The slide area is tested in world coordinates, and both the anchor and the pointer
            // must lie inside it.
            if (!honorSlideArea || (validSlideArea.Contains(point) && validSlideArea.Contains(previous)))
            {
              bool isDpadDirection = false;
              // A drag 80 pixels right gives East. Through the helper's sign handling, a drag
              // toward larger screen Y gives South. A drag within tolerance of a diagonal sets
              // isDpadDirection false and starts nothing.
              Direction = anchor.GetDPadDirectionToYInvertedWithTolerance(previousPoint, swipeAngleTolerance, out isDpadDirection);
              
              // Re-anchoring means the next swipe is measured from this point.
              if ( isDpadDirection )
              {
                moving = true;
                anchor = previousPoint;
              }
            }
            else
            {
              Log.Trace("Valid slide area = {0}, point = {1}", validSlideArea, point);
            }
          }
        }
        
        if (this.moving)
        {
          // Repeats at most once per moveDelay while held. With honorSlideArea set, a hold already
          // in progress blocks the swipe.
          if ( moveDelayCountdown <= 0 )
          {
            moveDelayCountdown = moveDelay;
            
            Vector2 currentPoint = new Vector2( pointInWorld.X, pointInWorld.Y );
            Point anchorPointInWorld = Camera.ScreenToWorld( anchor );
            Vector2 anchorPoint = new Vector2( anchorPointInWorld.X, anchorPointInWorld.Y );
            
            if ( honorSlideArea == false || ( validSlideArea.Contains(currentPoint) && validSlideArea.Contains(anchorPoint) && !this.IsCurrentlyHoldState))
            {
              if (Listener.CardinalSwipe(Direction, Time.time) == InputResponse.Consume)
                ignoreInput = true;
              
              swipe = true;
            }
          }
          else
            moveDelayCountdown -= Time.time - lastTime;
        }
        else
        {
          // With holdDelay 0.5, Hold fires every frame from about half a second after the press
          // until release or a Consume.
          holdDelayCountdown -= Time.time - lastTime;

          // we want to fire for as long as the button is down... if for some reason we missed a frame there might be trouble
          if ( holdDelayCountdown <= 0 )
          {
            this.IsCurrentlyHoldState = true;

            if ( Listener.Hold(pointInWorld) == InputResponse.Consume )
              ignoreInput = true;
          }
        }
      }
    }
    else
    {
      // A release counts as a tap only if nothing was consumed, swiped or held. It uses the last
      // pointer position recorded while down.
      if (down && !ignoreInput && !swipe && !this.IsCurrentlyHoldState)
      {
        Listener.TapOrClick(Camera.ScreenToWorld( previousPoint ), Time.time);
      }
      
      // A frame with no arrow key and no button resets every gesture field for the next press.
      swipe = false;
      this.moving = false;
      moveDelayCountdown = 0;
      holdDelayCountdown = 0;
      ignoreInput = false;
      down = false;
      this.IsCurrentlyHoldState = false;
    }
    
    // Stored every frame so each countdown subtracts the real frame interval.
    lastTime = Time.time;
  }
  
}

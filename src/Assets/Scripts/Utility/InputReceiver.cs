/*
 * Contract for an object that answers swipes, taps or clicks, and holds, each returning
 * MonoInput's InputResponse.
 */
using UnityEngine;

public interface InputReceiver
{
  MonoInput.InputResponse CardinalSwipe(Dpad direction, float time);
  MonoInput.InputResponse TapOrClick(Point point, float time);
  MonoInput.InputResponse Hold(Point point);
}

/*
 * Converts a screen-space Point to world space, passing zero as depth.
 */
using UnityEngine;

public static class CameraExtensionMethods
{
  public static Point ScreenToWorld ( this Camera camera, Point point )
  {
    var result = camera.ScreenToWorldPoint ( new Vector3 ( point.X, point.Y, 0f ) );
    return new Point( result.x, result.y );
  }
}

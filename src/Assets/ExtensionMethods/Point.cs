/*
 * A serializable 2D point with float coordinates, compared for exact equality and printed as
 * "(X,Y)".
 */
using UnityEngine;

[System.Serializable]
public struct Point
{

  public float X;
  public float Y;

  public Point(float x, float y)
  {
    X = x;
    Y = y;
  }

  public Point(int x, int y)
  {
    X = (float)x;
    Y = (float)y;
  }

  public Point(Point rhs)
  {
    X = rhs.X;
    Y = rhs.Y;
  }

  public static readonly Point Zero = new Point(0,0);

  /// <summary>
  /// Reading truncates toward zero, so X 2.7 reads as 2 and −2.7 as −2.
  /// </summary>
  public int iX { get { return (int) X; } set { this.X = value; } }
  public int iY { get { return (int) Y; } set { this.Y = value; } }
  
  public override string ToString()
  {
    return string.Format("({0},{1})", X, Y);
  }
  
  /// <summary>
  /// Equal points always hash alike. Unchecked overflow wraps the sum, so (1,1) and (5,5) both give
  /// int.MaxValue.
  /// </summary>
  public override int GetHashCode()
  {
    // Make it up as you go along
    return (int) X + int.MaxValue - (int) Y;
  }
  
  public override bool Equals(object obj)
  {
    if (obj == null || obj.GetType() != GetType())
      return false;
    
    return this == (Point) obj;
  }
  
  public static bool operator ==(Point lhs, Point rhs)
  {
    return (rhs.X == lhs.X && rhs.Y == lhs.Y);
  }
  
  public static bool operator !=(Point lhs, Point rhs)
  {
    return !(lhs == rhs);
  }

}

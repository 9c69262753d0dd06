/*
 * Describes one tile hit by an attack: its offset, starting micro-tick, frame count, damage amount
 * and type, and effect name. The copy constructor rotates an existing target's offset to a
 * direction and replaces its effect and damage type.
 */
using System;
using Aura;

[Serializable]
public class AttackTarget
{
  public AttackTarget(int x, int y, int microTickStart, int numFrames, string effect, DamageType damageType, int damageAmount)
  {
    X = x;
    Y = y;
    MicroTickStart = microTickStart;
    NumFrames = numFrames;
    DamageAmount = damageAmount;
    EffectName = effect;
    // Only EffectName is set; Effect stays null.
    Effect = null;
    DamageType = damageType;
  }
  
  /// <summary>
  /// Copy from source and rotate it to a certain direction
  /// </summary>
  public AttackTarget(AttackTarget src, Dpad rotation, string effect, DamageType damageType)
  {
    // Rotates in quarter turns with North as identity. For offset (0,1): East gives (1,0), West
    // gives (−1,0), and South negates both to give (0,−1).
    switch ( rotation )
    {
      case Dpad.North:
        X = src.X;
        Y = src.Y;
        break;
      
      case Dpad.East:
        X = src.Y;
        Y = -src.X;
        break;
      
      case Dpad.West:
        X = -src.Y;
        Y = src.X;
        break;
      
      case Dpad.South:
        X = -src.X;
        Y = -src.Y;
        break;
      
      // Any other direction logs and keeps the offset unrotated.
      default:
        Log.Trace("Don't know what to do with rotation {0}", rotation);
        X = src.X;
        Y = src.Y;
        break;
    }
    
    MicroTickStart = src.MicroTickStart;
    NumFrames = src.NumFrames;
    EffectName = effect;
    DamageAmount = src.DamageAmount;
    Effect = null;
    DamageType = damageType;
  }

  public int X;
  public int Y;
  public int MicroTickStart;
  public int NumFrames;
  public int DamageAmount;
  public string EffectName;
  public Effect Effect;
  public DamageType DamageType;
  
  public override string ToString()
  {
    return string.Format("AttackTarget ({0},{1}) MTS={2} Frames={3} Effect={4},{5} Dmg={6}", X, Y, MicroTickStart, NumFrames, EffectName, Effect, DamageType);
  }
}

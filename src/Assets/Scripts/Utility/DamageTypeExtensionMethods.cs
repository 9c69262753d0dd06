/*
 * Classifies which damage types are visible and parses damage type names through a name-to-value
 * dictionary built on first use.
 */
using System.Collections.Generic;

namespace Aura
{
  public static class DamageTypeExtensionMethods
  {
    
    /// <summary>
    /// Return true if the damage type is visible
    /// </summary>
    public static bool IsVisibleDamage(this DamageType damageType)
    {
      return damageType == DamageType.Physical || damageType == DamageType.Magic || damageType == DamageType.Fire
        || damageType == DamageType.Holy || damageType == DamageType.InvisiblePhysical || damageType == DamageType.Projectile;
    }

    static Dictionary<string, DamageType> converts;
    static Dictionary<string, DamageType> getConverts()
    {
      if (converts == null)
      {
        converts = new Dictionary<string, DamageType>();
        // Registers the names of enum values 0 through 9, then adds None on its own.
        for (int i = 0; i < 10; ++i)
        {
          DamageType type = (DamageType) i;
          converts.Add(type.ToString(), type);
        }
        converts.Add(DamageType.None.ToString(), DamageType.None);
      }
      return converts;
    }

    public static DamageType ToDamageType(this string src)
    {
      // Null or empty input means None, with no warning.
      if ( string.IsNullOrEmpty(src) )
        return DamageType.None;

      Dictionary<string, DamageType> converts = getConverts();
      // Unknown names log a warning and yield None instead of throwing.
      if (!converts.ContainsKey(src))
      {
        Log.Warning("Cannot understand damage type string {0}", src);
        return DamageType.None;
      }
      return converts[src];
    }
  }
}

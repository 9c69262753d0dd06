/*
 * A loot item whose Name and Value are recomputed through LootHelpers whenever Modifiers is
 * assigned.
 */
using UnityEngine;

public class Loot
{
  public LootType LootType;

  private LootModifier[] _modifiers;
  public LootModifier[] Modifiers
  {
    get
    {
      return _modifiers;
    }
    set
    {
      _modifiers = value;
      // Uses LootType as it is at assignment, so changing LootType later leaves Name stale.
      Name = LootHelpers.GetName(LootType, _modifiers);
      Value = LootHelpers.GetValue(_modifiers);
    }
  }

  public int Value { get; private set; }

  public string Name {get; private set;}

  public LootModifier Base
  {
    get
    {
      for ( int ii = 0 ; ii < _modifiers.Length ; ++ii )
      {
        // Returns the first modifier whose numeric value is 7 or below, and falls back to
        // weapon_sword after logging.
        if ( (int) _modifiers[ii] <= 7 ) return _modifiers[ii];
      }
      Log.Trace("Cannot figure out base for {0}", Name);
      return LootModifier.weapon_sword;
    }
  }

  public bool ContainsModifier(LootModifier mod)
  {
    for ( int ii = 0, count = _modifiers.Length ; ii < count ; ++ii ) 
    {
      if (_modifiers[ii] == mod) return true;
    }
    
    return false;
  }
}

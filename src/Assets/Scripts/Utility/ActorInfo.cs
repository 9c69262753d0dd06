/*
 * A serializable record of an actor's position, health, name and payload; the name is parsed to a
 * DesignTile on demand.
 */
using UnityEngine;
using System;
using Aura;


[System.Serializable]
public struct ActorInfo
{
  public int X;
  public int Y;
  public int Health;
  public String Name;
  public string Payload;
  
  private static System.Collections.Generic.Dictionary<string, DesignTile> _designTileMappings;

  public ActorInfo(int x, int y, int health, String name, String payload)
  {
    X = x;
    Y = y;
    Health = health;
    Name = name;
    Payload = payload;
  }
  
  /// <summary>
  /// Helper method to convert Name -> DesignTile
  /// </summary>
  public DesignTile ActorType
  {
    get
    {
      // Parsed on every read. A Name absent from the DesignTile mapping makes the lookup throw.
      return Name.StringToDesignTile();
    }
  }
}

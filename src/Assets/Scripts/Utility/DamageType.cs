/// <summary>
/// Kinds of damage. None comes last, with value 10.
/// </summary>
public enum DamageType
{
  Physical,
  Magic,
  Fire,
  Holy,
  InvisiblePhysical,
  Projectile,
  Setup,
  Suffocation,
  Healing,
  Telefrag,
  None,
}

/// <summary>
/// Four compass directions, clockwise from North, plus Invalid for no direction.
/// </summary>
public enum Dpad
{
  North,
  East,
  South,
  West,
  Invalid,
}

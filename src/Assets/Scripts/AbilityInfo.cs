/// <summary>
/// Describes one ability: its value, title, description, group and the ability it requires first.
/// </summary>
public struct AbilityInfo
{
	public Ability Ability;
	public string Title;
	public Ability Prerequisite;
	public string Description;
	public AbilityGroup Group;
}

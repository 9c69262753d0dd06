/// <summary>
/// A brain with no behaviour of its own beyond the Brain defaults.
/// </summary>
public class VegetableBrain : Brain
{
	public VegetableBrain(Actor body) : base(body) {
	}
}

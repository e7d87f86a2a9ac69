namespace Simulation
{
	/// <summary>
	/// Window states; None is zero, then Hidden, Disactive and Active.
	/// </summary>
	public enum SimWindowState
	{
		None,
		Hidden,
		Disactive,
		Active
	}
}

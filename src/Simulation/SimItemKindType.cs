namespace Simulation
{
	/// <summary>
	/// Item kinds (SimItemUtil.GetItemKind) that the code names. Numbered in order from -1, which no id
	/// holds; the numbers are not known from the code.
	/// </summary>
	public static class SimItemKindType
	{
		public const int FACILITY = -1;
	}
}

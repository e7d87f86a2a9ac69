namespace Simulation
{
	/// <summary>
	/// Item kinds (SimItemUtil.GetItemKind) that the code names. The numbers are not known from the code:
	/// numbered in order from 1, as kind 0 is GameDef.ID_TYPE_INVALID.
	/// </summary>
	public static class SimItemKindType
	{
		public const int FACILITY = 1;
	}
}

namespace Simulation
{
	/// <summary>
	/// One ability search entry of a search category (type).
	/// </summary>
	public class SimJsonAbilitySearchData
	{
		public int id;
		public int type;
		public string title = string.Empty;
		public string text = string.Empty;
	}
}

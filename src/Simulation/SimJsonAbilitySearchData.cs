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
		public int resist_cond_short_id;
		public int resist_cond_avoid_id;
	}

	/// <summary>
	/// Search type of an ability search entry. SimUISortDialog lists types 0 to 8, and the damage
	/// resist entries are none of those: the number of Damege is not known from the code (the next one).
	/// </summary>
	public enum AbilitySearchType
	{
		Damege = 9,
	}
}

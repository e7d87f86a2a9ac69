namespace Simulation
{
	/// <summary>
	/// One moncore effect of a monster: which ability or potential it raises, and the values it reaches from level 1 to level_max along level_curve.
	/// </summary>
	public class SimJsonAbilityMoncoreBaseData
	{
		public int monsterId;
		public int effect_type;
		public int effect_id;
		public int effectNo;
		public string name = string.Empty;
		public string detail = string.Empty;
		public int level_max;
		public float level_curve;
		public int effect1_min;
		public int effect1_max;
		public int effect2_min;
		public int effect2_max;
		public int effect3_min;
		public int effect3_max;
		public int effect4_min;
		public int effect4_max;
		public int damage_max_min;
		public int damage_max_max;
	}
}

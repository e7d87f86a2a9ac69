namespace Simulation
{
	/// <summary>
	/// One effect a skill or item applies: its id, chance, time and values.
	/// </summary>
	public class SimJsonAffectParamData
	{
		public int affectId;
		public int affectRate;
		public float affectTime;
		public long affectValue;
		public long affectOption;
		public int weaponType;
		public long damageParam;
	}
}

namespace Simulation
{
	/// <summary>
	/// A monster passive: its affect, the two affect values, the icon and what is shown.
	/// </summary>
	public class SimJsonMonsterPassiveBaseData
	{
		public int id;
		public int affectId;
		public int affectValue1;
		public int affectValue2;
		public int iconId;
		public int dispValue;
		public string name = string.Empty;
		public string detail = string.Empty;
	}
}

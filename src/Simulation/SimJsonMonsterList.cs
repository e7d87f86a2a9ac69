namespace Simulation
{
	/// <summary>
	/// Monster list reply: the monsters the player has met.
	/// </summary>
	public class SimJsonMonsterList
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonMonsterpediaItemData[] monsters = new SimJsonMonsterpediaItemData[0];
	}
}

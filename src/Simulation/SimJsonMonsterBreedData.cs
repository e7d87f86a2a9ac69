namespace Simulation
{
	/// <summary>
	/// A bred monster of the player: its level, stats, experience and the sallies it is set to.
	/// </summary>
	public class SimJsonMonsterBreedData
	{
		public int id;
		public int level;
		public int exceedLimit;
		public int attack;
		public int hp;
		public int defense;
		public int exp;
		public int[] sally = new int[0];
		public int defeat;
		public bool isNew;
	}
}

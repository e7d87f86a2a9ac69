/*
 * One formation entry: user id, nested breed data, a hunter string and a position.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGFormationData
	{
		public int userId;
		public SimJsonBreedMonsterData breed = new SimJsonBreedMonsterData();
		public string hunter = string.Empty;
		public int position;
	}
	
}

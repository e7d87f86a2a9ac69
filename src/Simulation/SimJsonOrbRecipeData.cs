/*
 * One orb recipe entry: receiptId, id, num and an isNew flag.
 */
namespace Simulation
{
	public class SimJsonOrbRecipeData
	{
		public int receiptId = 0;
		public int id = 0;
		public int num = 0;
		public bool isNew = false;
	}
}

/*
 * Reply record holding a code, message, status, deck list and next tutorial id.
 */
namespace Simulation
{
	public class SimJsonChangeEquip
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonDeckData[] deckData = new SimJsonDeckData[]{};
		public int nextTutorialId;
	}
}

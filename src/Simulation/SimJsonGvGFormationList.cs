/*
 * Response carrying formation entries and monster info alongside result code, message and status.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGFormationList
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonGvGFormationData[] formation = new SimJsonGvGFormationData[0];
		public SimJsonGvGQuestMonsterInfo[] monster = new SimJsonGvGQuestMonsterInfo[0];
	}
	
}

/*
 * Response to a formation change: result code, message, status and formation entries.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGChangeFormation
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonGvGFormationData[] formation = new SimJsonGvGFormationData[0];
	}
	
}

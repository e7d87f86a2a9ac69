/*
 * Holds one bonus entry; its strings start as empty rather than null.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGBonusData
	{
		public int iconId;
		public string title = string.Empty;
		public string text = string.Empty;
		public string rate = string.Empty;
	}
	
}

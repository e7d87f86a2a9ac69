/*
 * Field holder for SimJsonDebugRegistAccountSerializer; strings default to empty, numbers to 0.
 */
namespace Simulation
{
	public class SimJsonDebugRegistAccount
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public string account_id = string.Empty;
	}
}

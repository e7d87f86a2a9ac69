/*
 * Field holder for SimJsonDebugUserNameRegistSerializer; msg defaults to empty, res and stat to 0.
 */
namespace Simulation
{
	public class SimJsonDebugUserNameRegist
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
}

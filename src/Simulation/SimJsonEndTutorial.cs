/*
 * Field holder for SimJsonEndTutorialSerializer; msg defaults to empty, numeric fields to 0.
 */
namespace Simulation
{
	public class SimJsonEndTutorial
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int nextTutorialId;
	}
}

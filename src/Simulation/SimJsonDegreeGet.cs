/*
 * Field holder for SimJsonDegreeGetSerializer; msg defaults to empty, res and stat to 0.
 */
namespace Simulation
{
	public class SimJsonDegreeGet
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
}

/*
 * A plain data holder with eight public fields, no methods, and every default zero or false.
 */
namespace Simulation
{
	public class SimJsonSystemInfo
	{
		public int delayFrame;
		public bool noLocation;
		public long realTime;
		public bool sp_delegation;
		public int sp_frequency;
		public int sp_range;
		public int sp_threshold;
		public int webviewWaitFrame;
	}
}

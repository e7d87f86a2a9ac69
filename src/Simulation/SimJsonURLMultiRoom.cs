/*
 * Plain result record whose msg and room start empty rather than null.
 */
namespace Simulation
{
	public class SimJsonURLMultiRoom
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public bool expired;
		public SimJsonQuestRoomData[] room = new SimJsonQuestRoomData[0];
	}
}

/*
 * Fields for a GvG close state: rank and points, win counts, title, start and end times and a
 * banner id.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGCloseData
	{
		public string rank = string.Empty;
		public int rankPoint;
		public int nextRankPoint;
		public int guildPoint;
		public int numWin;
		public int continueWin;
		public int maxContinueWin;
		public string title = string.Empty;
		public long startTime;
		public long endTime;
		public int bannerId;
	}
	
}

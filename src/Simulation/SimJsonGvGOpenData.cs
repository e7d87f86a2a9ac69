/*
 * Fields for an open GvG state: heat rate, heat timers, time range, guild and rival scores and
 * ratings, player score, gp and max gp, a limit, title, rank, rival name and log entries.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGOpenData
	{
		public int heatRate;
		public int heatRateMax;
		public int heatTime;
		public int constHeatTime;
		public long startTime;
		public long endTime;
		public int guildScore;
		public int rating;
		public int rivalScore;
		public int rivalRating;
		public int playerScore;
		public int gp;
		public int maxGp;
		public int limit;
		public string title = string.Empty;
		public string rank = string.Empty;
		public string rivalName = string.Empty;
		public SimJsonGvGLogData[] log = new SimJsonGvGLogData[0];
	}
	
}

/*
 * Plain data holder for a total-ranking response: result codes, rank counts, and friend and
 * overall rank lists that start as empty arrays rather than null.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompeTotalRankList
	{
		public int res;
		public string msg = String.Empty;
		public int stat;
		public int point;
		public int friendRank;
		public int friendNum;
		public SimJsonCompeRankPlayerData[] friendRankList = new SimJsonCompeRankPlayerData[0];
		public int totalRank;
		public SimJsonCompeRankPlayerData[] totalRankList = new SimJsonCompeRankPlayerData[0];
	}

}

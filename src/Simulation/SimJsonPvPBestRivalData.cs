/*
 * Plain record of one rival's ranking position, hunter rank, badge and name.
 */
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Simulation JSON用のランキング対人データ
    /// </summary>
	public class SimJsonPvPBestRivalData
	{
        public int ranking;
		public int hunterRank;
		public int badge;
		/// <summary>
		/// Starts empty rather than null until assigned.
		/// </summary>
		public string name = string.Empty;
	}
}

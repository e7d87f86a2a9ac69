/*
 * Pairs a count with one SimJsonRewardData.
 */
using DRAROTEC;

namespace Simulation {
	public class SimJsonFirstFaceBonusData {
		public int firstFaceNum;
		/// <summary>
		/// Starts as a new object, so reward is not null by default.
		/// </summary>
		public SimJsonRewardData reward = new SimJsonRewardData();
	}
}

/*
 * Dummy-server handler for the PvP battle-hunter request: it completes at once with a default
 * SimJsonPvPBattleHunter, with res and stat 0 and an empty battleHunterData array.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerPvPBattleHunter : SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestPvPBattleHunter request_;
		public SimSeqDummyServerPvPBattleHunter( SimSeqHttpRequestPvPBattleHunter request ) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var result = new SimJsonPvPBattleHunter();
			Done(result);
		}
	}
}

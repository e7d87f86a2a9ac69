/*
 * Answers the GachaLineup request locally: cmdEntry completes at once with a new
 * SimJsonGachaLineup whose fields all keep their defaults.
 */
using Simulation;
using DRAROTEC;



namespace Simulation {
  // サーバが正常に応答しなかった場合を想定してあるので,正常状態のサンプルと
  // して流用しないでください
	public class SimSeqDummyServerGachaLineup : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestGachaLineup                    request_;
		
		public SimSeqDummyServerGachaLineup( SimSeqHttpRequestGachaLineup request ) {
			request_ = request;
		}
		
		override protected void cmdEntry() {
			SimJsonGachaLineup __lineup = new SimJsonGachaLineup();
			Done(__lineup);
		}
		
	}
}

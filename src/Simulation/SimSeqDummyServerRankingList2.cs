/*
 * Stands in for the server on the second ranking list call, completing at once with a default
 * result.
 */
using DRAROTEC;

namespace Simulation {
public class SimSeqDummyServerRankingList2 :
SimSeqHttpDummyServerBase {
private SimSeqHttpRequestRankingList2 request_;

public SimSeqDummyServerRankingList2(SimSeqHttpRequestRankingList2 request) {
	request_ = request;
}
protected override void cmdEntry() {
	var value = new SimJsonRankingList2();
	Done(value);
}
} // class
} // namespace

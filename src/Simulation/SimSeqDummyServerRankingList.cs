/*
 * Stands in for the server on the ranking list call, completing at once with a default ranking
 * list object.
 */
using DRAROTEC;

namespace Simulation {
/// <para>ランキング取得API</para>
public class SimSeqDummyServerRankingList :
SimSeqHttpDummyServerBase {
private SimSeqHttpRequestRankingList request_;

public SimSeqDummyServerRankingList(SimSeqHttpRequestRankingList request) {
	request_ = request;
}
protected override void cmdEntry() {
	var value = new SimJsonRankingList();
	Done(value);
}
} // class
} // namespace

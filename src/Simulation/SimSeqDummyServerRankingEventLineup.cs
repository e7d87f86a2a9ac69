/*
 * Stands in for the server on the ranking event lineup call, completing at once with a new lineup
 * whose event arrays are empty.
 */
using DRAROTEC;

namespace Simulation {
/// <para>RankingEvent一覧API</para>
public class SimSeqDummyServerRankingEventLineup :
SimSeqHttpDummyServerBase {
private SimSeqHttpRequestRankingEventLineup request_;

public SimSeqDummyServerRankingEventLineup(SimSeqHttpRequestRankingEventLineup request) {
	request_ = request;
}
protected override void cmdEntry() {
	var value = new SimJsonRankingEventLineup();
	Done(value);
}
} // class
} // namespace

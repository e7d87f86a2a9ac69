/*
 * Stands in for the server on the solo battle parameter call, completing at once with a newly
 * constructed result whose fields keep their defaults.
 */
using DRAROTEC;

namespace Simulation {
/// <para>柏戦パラメータ取得 API</para>
public class SimSeqDummyServerQuestSoloBattleParameter :
SimSeqHttpDummyServerBase {
private SimSeqHttpRequestQuestSoloBattleParameter request_;

public SimSeqDummyServerQuestSoloBattleParameter(SimSeqHttpRequestQuestSoloBattleParameter request) {
	request_ = request;
}
protected override void cmdEntry() {
	var value = new SimJsonQuestSoloBattleParameter();
	Done(value);
}
} // class
} // namespace

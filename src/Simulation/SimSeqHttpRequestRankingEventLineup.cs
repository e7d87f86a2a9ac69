/*
 * Describes the ranking event lineup HTTP request, which sends no parameters, parses the response
 * into a lineup result and can be answered by a dummy server in two phases. The stored result
 * feeds the code, message and status getters, which fall back to -1, an empty string and -1 while
 * it is null.
 */
namespace Simulation {
/// <summary>RankingEvent一覧API</summary>
/// <para>RankingEvent一覧取得</para>
public class SimSeqHttpRequestRankingEventLineup :
SimSeqHttpRequestBase {

private SimJsonRankingEventLineup __jsonResult;
public SimJsonRankingEventLineup jsonResult {
	get { return __jsonResult; }
}
private DRAROTEC.SysCommandRequest request_;

/// <summary>URL</summary>
protected override string url {
	get { return "/socialsv/game/ranking/RankingEventLineup.do"; }
}

// リクエスト引数を文字列に変換
protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
}

// JSON文字列を構造体へ変換
protected override object Deserialize(string __jsonText) {
	__jsonResult = SimJsonRankingEventLineupSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
	return __jsonResult;
}

// エントリ関数
protected override void cmdDummyServer() {
	// Phase 0 launches the dummy server and advances the phase; phase 1 collects its result as the
	// typed lineup.
	switch(phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerRankingEventLineup(this)));
			++phase;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonRankingEventLineup;
			Done(__jsonResult);
			break;
	}
}
/// <summary>レスポンスコード</summary>
protected override int GetResCode() {
	if (__jsonResult == null) {return -1;}
	return __jsonResult.res;
}
/// <summary>エラーメッセージ</summary>
protected override string GetErrorMessage() {
	if (__jsonResult == null) {return string.Empty;}
	return __jsonResult.msg;
}
protected override int GetResStatus() {
	if (__jsonResult == null) {return -1;}
	return __jsonResult.stat;
}
} // class 
} // namespace

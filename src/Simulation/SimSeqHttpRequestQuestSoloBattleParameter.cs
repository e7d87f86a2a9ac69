/*
 * Describes the solo battle parameter HTTP request: four optional parameters, the endpoint path,
 * the parsing of response text into a typed result, and a dummy-server path. Each setter records
 * that its value was assigned, and setupField_ sends only the assigned parameters. The typed
 * result backs the code, message and status getters, which return -1, an empty string and -1 while
 * no result exists.
 */
namespace Simulation {
/// <summary>柏戦パラメータ取得 API</summary>
/// <para>柏戦パラメータ取得</para>
public class SimSeqHttpRequestQuestSoloBattleParameter :
SimSeqHttpRequestBase {

// リクエストパラメータACCESSOR
private int __questId;
/// <summary>
/// The flag tells an unset parameter apart from one set to zero, so a value that was never assigned
/// is not sent.
/// </summary>
private bool __questId__set;
/// <summary>●questId</summary>
public int questId {
	get { return __questId; }
	set { __questId = value; __questId__set = true; }
}
private int __helperUserId;
private bool __helperUserId__set;
/// <summary>●helperUserId</summary>
public int helperUserId {
	get { return __helperUserId; }
	set { __helperUserId = value; __helperUserId__set = true; }
}
private int __deckNo;
private bool __deckNo__set;
/// <summary>☆deckNo</summary>
public int deckNo {
	get { return __deckNo; }
	set { __deckNo = value; __deckNo__set = true; }
}
private bool __isRetry;
private bool __isRetry__set;
/// <summary>☆isRetry</summary>
public bool isRetry {
	get { return __isRetry; }
	set { __isRetry = value; __isRetry__set = true; }
}

private SimJsonQuestSoloBattleParameter __jsonResult;
public SimJsonQuestSoloBattleParameter jsonResult {
	get { return __jsonResult; }
}
private DRAROTEC.SysCommandRequest request_;

/// <summary>URL</summary>
protected override string url {
	get { return "/socialsv/game/quest/QuestSoloBattleParameter.do"; }
}

// リクエスト引数を文字列に変換
protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest) {
	if (__questId__set) {
		httpRequest.AddField("questId", __questId.ToString());
	}
	if (__helperUserId__set) {
		httpRequest.AddField("helperUserId", __helperUserId.ToString());
	}
	if (__deckNo__set) {
		httpRequest.AddField("deckNo", __deckNo.ToString());
	}
	if (__isRetry__set) {
		// bool.ToString yields True or False with a capital letter, and that text is what the
		// field carries.
		httpRequest.AddField("isRetry", __isRetry.ToString());
	}
}

// JSON文字列を構造体へ変換
protected override object Deserialize(string __jsonText) {
	__jsonResult = SimJsonQuestSoloBattleParameterSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
	return __jsonResult;
}

// エントリ関数
protected override void cmdDummyServer() {
	// Phase 0 starts the dummy server sequence and waits on it. On the next call, phase 1 takes
	// the last request's result and completes with it.
	switch(phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestSoloBattleParameter(this)));
			++phase;
			break;
		case 1:
			// The as cast yields null if the result is not this response type, and the getters
			// below then report -1.
			__jsonResult = lastRequest.result as SimJsonQuestSoloBattleParameter;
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

/*
 * Issues the CompeSoloBattleParameter HTTP request and exposes the parsed
 * SimJsonCompeSoloBattleParameter. Callers set questId, helperUserId and deckNo, and setupField_
 * sends only the ones that were assigned. Deserialize parses the response text into jsonResult,
 * which the result code, status and message overrides read. In dummy mode, cmdDummyServer instead
 * runs SimSeqDummyServerCompeSoloBattleParameter, which answers with a default response object.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// CompeSoloBattleParameter ダミーサーバー
public class SimSeqDummyServerCompeSoloBattleParameter : DRAROTEC.SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerCompeSoloBattleParameter(SimSeqHttpRequestCompeSoloBattleParameter request) { this.request_ = request;}
	
	/// <summary>
	/// Completes with a fresh default response: res and stat are 0, msg is empty, and all lists are
	/// empty.
	/// </summary>
	protected override void cmdEntry()
	{
		SimJsonCompeSoloBattleParameter result = new SimJsonCompeSoloBattleParameter();
		
		Done(result);
	}

	SimSeqHttpRequestCompeSoloBattleParameter request_;
}



/// CompeSoloBattleParameter リクエスト
public class SimSeqHttpRequestCompeSoloBattleParameter : SimSeqHttpRequestBase
{
	// 全フィールド public、Set された時だけリクエストされます。
	int __questId;
	bool __questId__set;
	/// <summary>
	/// The setter also marks the field as set. Assigning 0 still counts, so questId = 0 sends
	/// questId=0, while a property never assigned sends nothing.
	/// </summary>
	public int questId {
		get { return __questId; }
		set { __questId = value; __questId__set = true; }
	}
	int __helperUserId;
	bool __helperUserId__set;
	public int helperUserId {
		get { return __helperUserId; }
		set { __helperUserId = value; __helperUserId__set = true; }
	}
	int __deckNo;
	bool __deckNo__set;
	public int deckNo {
		get { return __deckNo; }
		set { __deckNo = value; __deckNo__set = true; }
	}

	// レスポンスデータ
	SimJsonCompeSoloBattleParameter __jsonResult = null;
	public SimJsonCompeSoloBattleParameter jsonResult
	{
		get { return __jsonResult; }
	}

	// コマンドリクエスト
	DRAROTEC.SysCommandRequest request_ = null;
	// HTTPリクエストURL
	override protected string url { get {return "/socialsv/game/compe/CompeSoloBattleParameter.do"; } }

	// フィールドをセットアップ
	override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		// Each assigned value is sent as its decimal text from ToString.
		if(__questId__set)
		{
			httpRequest.AddField("questId", __questId.ToString());
		}
		if(__helperUserId__set)
		{
			httpRequest.AddField("helperUserId", __helperUserId.ToString());
		}
		if(__deckNo__set)
		{
			httpRequest.AddField("deckNo", __deckNo.ToString());
		}
	}

	// レスポンスのデシリアライズ
	override protected object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonCompeSoloBattleParameterSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText)); 
		return __jsonResult;
	}

	// ダミーサーバ処理
	override protected void cmdDummyServer()
	{
		// Phase 0 starts the dummy server sequence and waits for it; phase 1 runs after that
		// sequence finishes and takes its result.
		switch(phase)
		{
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerCompeSoloBattleParameter(this)));
			++phase;
			break;
		case 1:
			// The as cast gives null if the result is not a SimJsonCompeSoloBattleParameter, and
			// the getters below then report -1 and an empty message.
			__jsonResult = lastRequest.result as SimJsonCompeSoloBattleParameter;
			Done (__jsonResult);
			break;
		}
	}
	
	override protected int GetResCode()
	{
		// Returns -1 while no response is stored.
		if(__jsonResult == null)
		{
			return -1;
		}

		return __jsonResult.res;
	}

	override protected string GetErrorMessage()
	{
		if(__jsonResult == null)
		{
			return string.Empty;
		}

		return __jsonResult.msg;
	}
	
	override protected int GetResStatus()
	{
		// Returns -1 while no response is stored, as GetResCode does.
		if(__jsonResult == null)
		{
			return -1;
		}
		
		return __jsonResult.stat;
	}
}

#pragma warning restore 219, 414
}

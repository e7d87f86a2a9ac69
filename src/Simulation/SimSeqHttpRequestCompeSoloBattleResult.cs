/*
 * Issues the CompeSoloBattleResult HTTP request, sending result, score and clearTime only when
 * assigned, and exposes the parsed SimJsonCompeSoloBattleResult. Deserialize stores the parsed
 * response in jsonResult, and the code, status and message overrides read from it. In dummy mode,
 * cmdDummyServer runs SimSeqDummyServerCompeSoloBattleResult in place of the HTTP call and uses
 * that server's default response.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// CompeSoloBattleResult ダミーサーバー
public class SimSeqDummyServerCompeSoloBattleResult : DRAROTEC.SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerCompeSoloBattleResult(SimSeqHttpRequestCompeSoloBattleResult request) { this.request_ = request;}
	
	/// <summary>
	/// Completes with a default response: res and stat are 0, msg is empty, and the quest and
	/// competition results are new objects.
	/// </summary>
	protected override void cmdEntry()
	{
		SimJsonCompeSoloBattleResult result = new SimJsonCompeSoloBattleResult();
		
		Done(result);
	}

	SimSeqHttpRequestCompeSoloBattleResult request_;
}



/// CompeSoloBattleResult リクエスト
public class SimSeqHttpRequestCompeSoloBattleResult : SimSeqHttpRequestBase
{
	// 全フィールド public、Set された時だけリクエストされます。
	int __result;
	bool __result__set;
	/// <summary>
	/// The setter also sets the flag, so an explicit result = 0 is sent while an unassigned
	/// property is omitted.
	/// </summary>
	public int result {
		get { return __result; }
		set { __result = value; __result__set = true; }
	}
	int __score;
	bool __score__set;
	public int score {
		get { return __score; }
		set { __score = value; __score__set = true; }
	}
	int __clearTime;
	bool __clearTime__set;
	public int clearTime {
		get { return __clearTime; }
		set { __clearTime = value; __clearTime__set = true; }
	}

	// レスポンスデータ
	SimJsonCompeSoloBattleResult __jsonResult = null;
	public SimJsonCompeSoloBattleResult jsonResult
	{
		get { return __jsonResult; }
	}

	// コマンドリクエスト
	DRAROTEC.SysCommandRequest request_ = null;
	// HTTPリクエストURL
	override protected string url { get {return "/socialsv/game/compe/CompeSoloBattleResult.do"; } }

	// フィールドをセットアップ
	override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		// Only fields whose flag is set are added, each as decimal text.
		if(__result__set)
		{
			httpRequest.AddField("result", __result.ToString());
		}
		if(__score__set)
		{
			httpRequest.AddField("score", __score.ToString());
		}
		if(__clearTime__set)
		{
			httpRequest.AddField("clearTime", __clearTime.ToString());
		}
	}

	// レスポンスのデシリアライズ
	override protected object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonCompeSoloBattleResultSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText)); 
		return __jsonResult;
	}

	// ダミーサーバ処理
	override protected void cmdDummyServer()
	{
		// Phase 0 starts and waits on the dummy server; phase 1 picks up its result after that
		// sequence finishes.
		switch(phase)
		{
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerCompeSoloBattleResult(this)));
			++phase;
			break;
		case 1:
			// If the dummy result is not a SimJsonCompeSoloBattleResult, the as cast stores null
			// and GetResCode returns -1.
			__jsonResult = lastRequest.result as SimJsonCompeSoloBattleResult;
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
		// Returns -1 while no response is stored, matching GetResCode.
		if(__jsonResult == null)
		{
			return -1;
		}
		
		return __jsonResult.stat;
	}
}

#pragma warning restore 219, 414
}


/*
 * Sends a contest solo-battle outcome to the server path in url and keeps the parsed result screen
 * data. The result, roundResult and clearTime fields are posted only when assigned. The reply goes
 * through SimJsonContestResultQuestSoloBattleSerializer, and the stored object supplies res, msg
 * and stat to the base class. In dummy-server mode, SimSeqDummyServerContestResultQuestSoloBattle
 * replies with a default object.
 */
namespace Simulation
{
/// <summary>
/// SimSeq Command SimSeqDummyServerContestResultQuestSoloBattle
/// </summary>
public class SimSeqDummyServerContestResultQuestSoloBattle : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestContestResultQuestSoloBattle request_;
	
	public SimSeqDummyServerContestResultQuestSoloBattle(SimSeqHttpRequestContestResultQuestSoloBattle request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		// A fresh reply object means res and stat are 0, msg is empty and questResult holds
		// default values.
		var __jsonResult = new SimJsonContestResultQuestSoloBattle();
		Done(__jsonResult);
	}
}

/// <summary>
/// SimSeq Command SimSeqHttpRequestContestResultQuestSoloBattle
/// </summary>
public class SimSeqHttpRequestContestResultQuestSoloBattle : SimSeqHttpRequestBase
{
	/// <summary>
	/// {0:クエスト開始せず、リトライ} {1:成功} {2:失敗}
	/// </summary>
	public int result
	{
		set
		{
			__result = value;
			// Setting result also raises its flag, so a value of 0 is posted instead of being
			// treated as absent.
			__result__set = true;
		}
		get
		{
			return __result;
		}
	}
	int __result;
	bool __result__set;
	
	/// <summary>
	/// リザルト画面へ渡すリザルト結果
	/// </summary>
	public string roundResult
	{
		set
		{
			__roundResult = value;
			__roundResult__set = true;
		}
		get
		{
			return __roundResult;
		}
	}
	string __roundResult;
	bool __roundResult__set;
	
	/// <summary>
	/// クリアにかかった時間
	/// </summary>
	public int clearTime
	{
		set
		{
			__clearTime = value;
			__clearTime__set = true;
		}
		get
		{
			return __clearTime;
		}
	}
	int __clearTime;
	bool __clearTime__set;
	
	public SimJsonContestResultQuestSoloBattle jsonResult
	{
		get
		{
			return __jsonResult;
		}
	}
	SimJsonContestResultQuestSoloBattle __jsonResult;
	
	DRAROTEC.SysCommandRequest request_;
	
	protected override string url
	{
		get
		{
			return "/socialsv/game/result/ContestResultQuestSoloBattle.do";
		}
	}
	
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if(__result__set)
		{
			httpRequest.AddField("result",__result.ToString());
		}
		if(__roundResult__set)
		{
			httpRequest.AddField("roundResult",__roundResult.ToString());
		}
		if(__clearTime__set)
		{
			httpRequest.AddField("clearTime",__clearTime.ToString());
		}
	}
	
	/// <summary>
	/// deserialize json text
	/// </summary>
	protected override object Deserialize(string __jsonText)
	{
		// Storing the parsed object before returning it lets GetResCode, GetErrorMessage and
		// GetResStatus read the server's res, msg and stat afterwards.
		__jsonResult = SimJsonContestResultQuestSoloBattleSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	/// <summary>
	/// dummy server
	/// </summary>
	protected override void cmdDummyServer()
	{
		// Two steps on the inherited phase counter: step 0 starts the dummy server sequence and
		// waits for it, and step 1 takes its result and finishes this command.
		switch(phase)
		{
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerContestResultQuestSoloBattle(this)));
			phase ++; break;
		
		case 1:
			__jsonResult = lastRequest.result as SimJsonContestResultQuestSoloBattle;
			Done(__jsonResult);
			break;
		}
	}
	
	protected override int GetResCode()
	{
		// Before any response is stored, or when the dummy result was not of the expected type,
		// the code is -1 rather than a server value.
		if(__jsonResult == null)
		{
			return -1;
		}
		
		return __jsonResult.res;
	}
	
	protected override string GetErrorMessage()
	{
		if(__jsonResult == null)
		{
			return string.Empty;
		}
		
		return __jsonResult.msg;
	}
	
	protected override int GetResStatus()
	{
		if(__jsonResult == null)
		{
			return -1;
		}
		
		return __jsonResult.stat;
	}
}
}

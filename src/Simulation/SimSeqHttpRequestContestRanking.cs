
/*
 * Requests the contest ranking from the server path in url and keeps the parsed response. The
 * optional round and range fields are sent only when assigned. The reply text goes through
 * SimJsonContestRankingSerializer, and the stored result supplies res, msg and stat to the base
 * class. On the dummy server path, SimSeqDummyServerContestRanking answers with a default
 * SimJsonContestRanking instead.
 */
namespace Simulation
{
/// <summary>
/// SimSeq Command SimSeqDummyServerContestRanking
/// </summary>
public class SimSeqDummyServerContestRanking : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestContestRanking request_;
	
	public SimSeqDummyServerContestRanking(SimSeqHttpRequestContestRanking request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		// The dummy reply is a fresh object, so res and stat are 0, msg is empty and ranking has
		// no rows.
		var __jsonResult = new SimJsonContestRanking();
		Done(__jsonResult);
	}
}

/// <summary>
/// SimSeq Command SimSeqHttpRequestContestRanking
/// </summary>
public class SimSeqHttpRequestContestRanking : SimSeqHttpRequestBase
{
	/// <summary>
	/// 参照するランキングの回
	/// （未指定時、ランキング公開中の場合は開催中回数に、ランキングデータ確定中はランキング公開している回数に、ランキング完全終了後は0になる前回開催回数）
	/// </summary>
	public int round
	{
		set
		{
			__round = value;
			// The flag records that round was assigned, so setting it to 0 still sends round=0,
			// while leaving it unset omits the field.
			__round__set = true;
		}
		get
		{
			return __round;
		}
	}
	int __round;
	bool __round__set;
	
	/// <summary>
	/// 自分の取得順位何位から何位まで
	/// （未指定時、上下2名ランキング周囲取得。自分が未参加時は、一番点数が高い人より3位下落の順位から）
	/// </summary>
	public int range
	{
		set
		{
			__range = value;
			__range__set = true;
		}
		get
		{
			return __range;
		}
	}
	int __range;
	bool __range__set;
	
	public SimJsonContestRanking jsonResult
	{
		get
		{
			return __jsonResult;
		}
	}
	SimJsonContestRanking __jsonResult;
	
	DRAROTEC.SysCommandRequest request_;
	
	protected override string url
	{
		get
		{
			return "/socialsv/game/contest/ContestRanking.do";
		}
	}
	
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if(__round__set)
		{
			httpRequest.AddField("round",__round.ToString());
		}
		if(__range__set)
		{
			httpRequest.AddField("range",__range.ToString());
		}
	}
	
	/// <summary>
	/// deserialize json text
	/// </summary>
	protected override object Deserialize(string __jsonText)
	{
		// Keeping the parsed object lets GetResCode, GetErrorMessage and GetResStatus report the
		// server's res, msg and stat.
		__jsonResult = SimJsonContestRankingSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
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
			WaitSequence(setupDummyServer_(new SimSeqDummyServerContestRanking(this)));
			phase ++; break;
		
		case 1:
			// The as-cast yields null if the dummy result has another type, and the status getters
			// then report -1.
			__jsonResult = lastRequest.result as SimJsonContestRanking;
			Done(__jsonResult);
			break;
		}
	}
	
	protected override int GetResCode()
	{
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

using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestDataList
{
	public int				res = new Int32();
	public string			msg = string.Empty;
	public int				stat = new Int32();
	public bool				haveEventRankingQuest = new Boolean();
	public SimJsonQuestData[] quest = new SimJsonQuestData[0];
}

public class SimJsonQuestDataListSerializer
{
	public static string Serialize(SimJsonQuestDataList __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestDataList DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestDataList __data = new SimJsonQuestDataList();

		for (;;)
		{
			SysJsonToken __token = __reader.GetToken();
			if (__token.type == SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			if (__token.type == SysJsonToken.Type.ObjectEnd)
			{
				break;
			}
			if (__token.type == SysJsonToken.Type.ERROR)
			{
				break;
			}
			switch(__token.GetString())
			{
			case "res":
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int)__reader.GetToken().GetLong();
				break;
			case "haveEventRankingQuest":
				__data.haveEventRankingQuest = __reader.GetToken().GetBool();
				break;
			case "quest":
			{
				List<SimJsonQuestData> __list = new List<SimJsonQuestData>();
				for (;;)
				{
					SysJsonToken __subtoken = __reader.GetToken();
					if (__subtoken.type == SysJsonToken.Type.ArrayBegin)
					{
						continue;
					}
					if (__subtoken.type == SysJsonToken.Type.ArrayEnd)
					{
						break;
					}
					if (__subtoken.type == SysJsonToken.Type.ERROR)
					{
						break;
					}
					__list.Add(SimJsonQuestDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.quest = __list.ToArray();
			}
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestDataList", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestDataList __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["res"] = (long)__data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = (long)__data.stat;
		__json["haveEventRankingQuest"] = __data.haveEventRankingQuest;
		foreach (SimJsonQuestData item in __data.quest)
		{
			__json["quest"].Add(SimJsonQuestDataSerializer.Serialize(item));
		}

		return __json;
	}
}
public class SimSeqDummyServerQuestDataList : SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerQuestDataList(SimSeqHttpRequestQuestDataList request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonQuestDataList __json = new SimJsonQuestDataList();
		Done(__json);
		return;
	}
	private SimSeqHttpRequestQuestDataList request_;
}


public class SimSeqHttpRequestQuestDataList : SimSeqHttpRequestBase
{
	public int questId {
		get {
			return __questId;
		}
		set {
			__questId = value;
			__questId__set = true;
		}
	}
	public SimJsonQuestDataList jsonResult {
		get {
			return __jsonResult;
		}
	}

	protected override string url {
		get {
			return "/socialsv/game/quest/QuestDataList.do";
		}
	}

	protected override void setupField_(SysHttpRequest httpRequest)
	{
		if (__questId__set) {
			httpRequest.AddField("questId", __questId.ToString());
		}
	}

	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonQuestDataListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
		return __jsonResult;
	}

	protected override void cmdDummyServer()
	{
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestDataList(this)));
			++phase;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonQuestDataList;
			Done(__jsonResult);
			break;
		}
	}

	protected override int GetResCode()
	{
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.res;
	}

	protected override string GetErrorMessage()
	{
		if (__jsonResult == null) {
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus()
	{
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.stat;
	}

	private int __questId = 0;
	private bool __questId__set = false;
	private SimJsonQuestDataList __jsonResult = null;
	private SysCommandRequest request_ = null;
}
} // namespace Simulation

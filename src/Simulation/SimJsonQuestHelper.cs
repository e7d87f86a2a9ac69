using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestHelper
{
	public int				res = new Int32();
	public string			msg = string.Empty;
	public int				stat = new Int32();
	public SimJsonPlayerData[] helper = new SimJsonPlayerData[0];
}

public class SimJsonQuestHelperSerializer
{
	public static string Serialize(SimJsonQuestHelper __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestHelper DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestHelper __data = new SimJsonQuestHelper();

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
			case "helper":
			{
				List<SimJsonPlayerData> __list = new List<SimJsonPlayerData>();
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
					__list.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.helper = __list.ToArray();
			}
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestHelper", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestHelper __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["res"] = (long)__data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = (long)__data.stat;
		foreach (SimJsonPlayerData item in __data.helper)
		{
			__json["helper"].Add(SimJsonPlayerDataSerializer.Serialize(item));
		}

		return __json;
	}
}
public class SimSeqDummyServerQuestHelper : SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerQuestHelper(SimSeqHttpRequestQuestHelper request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonQuestHelper __json = new SimJsonQuestHelper();
		Done(__json);
		return;
	}
	private SimSeqHttpRequestQuestHelper request_;
}


public class SimSeqHttpRequestQuestHelper : SimSeqHttpRequestBase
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
	public SimJsonQuestHelper jsonResult {
		get {
			return __jsonResult;
		}
	}

	protected override string url {
		get {
			return "/socialsv/game/quest/QuestHelper.do";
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
		__jsonResult = SimJsonQuestHelperSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
		return __jsonResult;
	}

	protected override void cmdDummyServer()
	{
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestHelper(this)));
			++phase;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonQuestHelper;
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
	private SimJsonQuestHelper __jsonResult = null;
	private SysCommandRequest request_ = null;
}
} // namespace Simulation

using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestList
{
	public int				res = new Int32();
	public string			msg = string.Empty;
	public int				stat = new Int32();
	public string			hash = string.Empty;
	public int				newWorldId = new Int32();
	public int				newQuestId = new Int32();
	public bool				isNew = new Boolean();
	public SimJsonWorldData[] world = new SimJsonWorldData[0];
	public SimJsonWorldFriendData[] friend = new SimJsonWorldFriendData[0];
	public bool				isInvasion = new Boolean();
	public int				invasionTime = new Int32();
	public string			eventMissionOpenScenario = string.Empty;
	public SimJsonBannerData[] banners = new SimJsonBannerData[0];
}

public class SimJsonQuestListSerializer
{
	public static string Serialize(SimJsonQuestList __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestList DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestList __data = new SimJsonQuestList();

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
			case "hash":
				__data.hash = __reader.GetToken().GetString();
				break;
			case "newWorldId":
				__data.newWorldId = (int)__reader.GetToken().GetLong();
				break;
			case "newQuestId":
				__data.newQuestId = (int)__reader.GetToken().GetLong();
				break;
			case "isNew":
				__data.isNew = __reader.GetToken().GetBool();
				break;
			case "world":
			{
				List<SimJsonWorldData> __list = new List<SimJsonWorldData>();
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
					__list.Add(SimJsonWorldDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.world = __list.ToArray();
			}
				break;
			case "friend":
			{
				List<SimJsonWorldFriendData> __list = new List<SimJsonWorldFriendData>();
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
					__list.Add(SimJsonWorldFriendDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.friend = __list.ToArray();
			}
				break;
			case "isInvasion":
				__data.isInvasion = __reader.GetToken().GetBool();
				break;
			case "invasionTime":
				__data.invasionTime = (int)__reader.GetToken().GetLong();
				break;
			case "eventMissionOpenScenario":
				__data.eventMissionOpenScenario = __reader.GetToken().GetString();
				break;
			case "banners":
			{
				List<SimJsonBannerData> __list = new List<SimJsonBannerData>();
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
					__list.Add(SimJsonBannerDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.banners = __list.ToArray();
			}
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestList", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestList __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["res"] = (long)__data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = (long)__data.stat;
		__json["hash"] = __data.hash;
		__json["newWorldId"] = (long)__data.newWorldId;
		__json["newQuestId"] = (long)__data.newQuestId;
		__json["isNew"] = __data.isNew;
		foreach (SimJsonWorldData item in __data.world)
		{
			__json["world"].Add(SimJsonWorldDataSerializer.Serialize(item));
		}
		foreach (SimJsonWorldFriendData item in __data.friend)
		{
			__json["friend"].Add(SimJsonWorldFriendDataSerializer.Serialize(item));
		}
		__json["isInvasion"] = __data.isInvasion;
		__json["invasionTime"] = (long)__data.invasionTime;
		__json["eventMissionOpenScenario"] = __data.eventMissionOpenScenario;
		foreach (SimJsonBannerData item in __data.banners)
		{
			__json["banners"].Add(SimJsonBannerDataSerializer.Serialize(item));
		}

		return __json;
	}
}
public class SimSeqDummyServerQuestList : SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerQuestList(SimSeqHttpRequestQuestList request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonQuestList __json = new SimJsonQuestList();
		Done(__json);
		return;
	}
	private SimSeqHttpRequestQuestList request_;
}


public class SimSeqHttpRequestQuestList : SimSeqHttpRequestBase
{
	public string potato {
		get {
			return __potato;
		}
		set {
			__potato = value;
			__potato__set = true;
		}
	}
	public SimJsonQuestList jsonResult {
		get {
			return __jsonResult;
		}
	}

	protected override string url {
		get {
			return "/socialsv/game/quest/QuestList.do";
		}
	}

	protected override void setupField_(SysHttpRequest httpRequest)
	{
		if (__potato__set) {
			httpRequest.AddField("potato", __potato.ToString());
		}
	}

	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonQuestListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
		return __jsonResult;
	}

	protected override void cmdDummyServer()
	{
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestList(this)));
			++phase;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonQuestList;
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

	private string __potato = null;
	private bool __potato__set = false;
	private SimJsonQuestList __jsonResult = null;
	private SysCommandRequest request_ = null;
}
} // namespace Simulation

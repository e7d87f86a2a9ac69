using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestData
{
	public int				questId = new Int32();
	public string			eventMessage = string.Empty;
	public string			eventLimit = string.Empty;
	public int				numClear = new Int32();
	public int				clearTime = new Int32();
	public int				clearTimeMulti = new Int32();
	public int				friendClearTime = new Int32();
	public string			friendName = string.Empty;
	public int				friendClearTimeMulti = new Int32();
	public string			friendNameMulti = string.Empty;
	public int				guildMemberClearTime = new Int32();
	public string			guildMemberName = string.Empty;
	public int				guildMemberClearTimeMulti = new Int32();
	public string			guildMemberNameMulti = string.Empty;
	public int				stamina = new Int32();
	public int				license = new Int32();
	public string			scenario = string.Empty;
	public bool				isLimitedContinue = new Boolean();
	public int				continuableNum = new Int32();
	public SimJsonQuestQualifyData QuestQualifyData = new SimJsonQuestQualifyData();
	public int				rewardIcon = new Int32();
	public SimJsonMultiRewardData rewardData = new SimJsonMultiRewardData();
	public long[]			lockGear = new long[0];
	public bool				isSetDummyHelper = new Boolean();
}

public class SimJsonQuestDataSerializer
{
	public static string Serialize(SimJsonQuestData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestData DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestData __data = new SimJsonQuestData();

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
			case "questId":
				__data.questId = (int)__reader.GetToken().GetLong();
				break;
			case "eventMessage":
				__data.eventMessage = __reader.GetToken().GetString();
				break;
			case "eventLimit":
				__data.eventLimit = __reader.GetToken().GetString();
				break;
			case "numClear":
				__data.numClear = (int)__reader.GetToken().GetLong();
				break;
			case "clearTime":
				__data.clearTime = (int)__reader.GetToken().GetLong();
				break;
			case "clearTimeMulti":
				__data.clearTimeMulti = (int)__reader.GetToken().GetLong();
				break;
			case "friendClearTime":
				__data.friendClearTime = (int)__reader.GetToken().GetLong();
				break;
			case "friendName":
				__data.friendName = __reader.GetToken().GetString();
				break;
			case "friendClearTimeMulti":
				__data.friendClearTimeMulti = (int)__reader.GetToken().GetLong();
				break;
			case "friendNameMulti":
				__data.friendNameMulti = __reader.GetToken().GetString();
				break;
			case "guildMemberClearTime":
				__data.guildMemberClearTime = (int)__reader.GetToken().GetLong();
				break;
			case "guildMemberName":
				__data.guildMemberName = __reader.GetToken().GetString();
				break;
			case "guildMemberClearTimeMulti":
				__data.guildMemberClearTimeMulti = (int)__reader.GetToken().GetLong();
				break;
			case "guildMemberNameMulti":
				__data.guildMemberNameMulti = __reader.GetToken().GetString();
				break;
			case "stamina":
				__data.stamina = (int)__reader.GetToken().GetLong();
				break;
			case "license":
				__data.license = (int)__reader.GetToken().GetLong();
				break;
			case "scenario":
				__data.scenario = __reader.GetToken().GetString();
				break;
			case "isLimitedContinue":
				__data.isLimitedContinue = __reader.GetToken().GetBool();
				break;
			case "continuableNum":
				__data.continuableNum = (int)__reader.GetToken().GetLong();
				break;
			case "QuestQualifyData":
				__data.QuestQualifyData = SimJsonQuestQualifyDataSerializer.DeserializeJsonReader(__reader);
				break;
			case "rewardIcon":
				__data.rewardIcon = (int)__reader.GetToken().GetLong();
				break;
			case "rewardData":
				__data.rewardData = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
				break;
			case "lockGear":
			{
				List<long> __list = new List<long>();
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
					__list.Add(__subtoken.GetLong());
				}
				__data.lockGear = __list.ToArray();
			}
				break;
			case "isSetDummyHelper":
				__data.isSetDummyHelper = __reader.GetToken().GetBool();
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestData", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestData __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["questId"] = (long)__data.questId;
		__json["eventMessage"] = __data.eventMessage;
		__json["eventLimit"] = __data.eventLimit;
		__json["numClear"] = (long)__data.numClear;
		__json["clearTime"] = (long)__data.clearTime;
		__json["clearTimeMulti"] = (long)__data.clearTimeMulti;
		__json["friendClearTime"] = (long)__data.friendClearTime;
		__json["friendName"] = __data.friendName;
		__json["friendClearTimeMulti"] = (long)__data.friendClearTimeMulti;
		__json["friendNameMulti"] = __data.friendNameMulti;
		__json["guildMemberClearTime"] = (long)__data.guildMemberClearTime;
		__json["guildMemberName"] = __data.guildMemberName;
		__json["guildMemberClearTimeMulti"] = (long)__data.guildMemberClearTimeMulti;
		__json["guildMemberNameMulti"] = __data.guildMemberNameMulti;
		__json["stamina"] = (long)__data.stamina;
		__json["license"] = (long)__data.license;
		__json["scenario"] = __data.scenario;
		__json["isLimitedContinue"] = __data.isLimitedContinue;
		__json["continuableNum"] = (long)__data.continuableNum;
		__json["QuestQualifyData"] = SimJsonQuestQualifyDataSerializer.SerializeJsonData(__data.QuestQualifyData);
		__json["rewardIcon"] = (long)__data.rewardIcon;
		__json["rewardData"] = SimJsonMultiRewardDataSerializer.SerializeJsonData(__data.rewardData);
		foreach (long item in __data.lockGear)
		{
			__json["lockGear"].Add(item);
		}
		__json["isSetDummyHelper"] = __data.isSetDummyHelper;

		return __json;
	}
}
} // namespace Simulation

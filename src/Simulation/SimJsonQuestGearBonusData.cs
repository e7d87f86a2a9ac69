using System;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestGearBonusData
{
	public int				userId = new Int32();
	public int				round = new Int32();
	public int				questGearBonusFlag = new Int32();
}

public class SimJsonQuestGearBonusDataSerializer
{
	public static string Serialize(SimJsonQuestGearBonusData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestGearBonusData DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestGearBonusData __data = new SimJsonQuestGearBonusData();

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
			case "userId":
				__data.userId = (int)__reader.GetToken().GetLong();
				break;
			case "round":
				__data.round = (int)__reader.GetToken().GetLong();
				break;
			case "questGearBonusFlag":
				__data.questGearBonusFlag = (int)__reader.GetToken().GetLong();
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestGearBonusData", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestGearBonusData __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["userId"] = (long)__data.userId;
		__json["round"] = (long)__data.round;
		__json["questGearBonusFlag"] = (long)__data.questGearBonusFlag;

		return __json;
	}
}
} // namespace Simulation

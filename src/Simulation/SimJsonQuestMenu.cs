using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimJsonQuestMenu
{
	public int				res = new Int32();
	public string			msg = string.Empty;
	public int				stat = new Int32();
	public SimJsonBannerData[] banners = new SimJsonBannerData[0];
	public bool				isBadge = new Boolean();
	public bool				isFrog = new Boolean();
	public SimJsonSupportItemData[] supportItem = new SimJsonSupportItemData[0];
	public SimJsonAdventQuestMenuData[] advent = new SimJsonAdventQuestMenuData[0];
}

public class SimJsonQuestMenuSerializer
{
	public static string Serialize(SimJsonQuestMenu __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	public static SimJsonQuestMenu DeserializeJsonReader(SysJsonReader __reader)
	{
		SimJsonQuestMenu __data = new SimJsonQuestMenu();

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
			case "isBadge":
				__data.isBadge = __reader.GetToken().GetBool();
				break;
			case "isFrog":
				__data.isFrog = __reader.GetToken().GetBool();
				break;
			case "supportItem":
			{
				List<SimJsonSupportItemData> __list = new List<SimJsonSupportItemData>();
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
					__list.Add(SimJsonSupportItemDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.supportItem = __list.ToArray();
			}
				break;
			case "advent":
			{
				List<SimJsonAdventQuestMenuData> __list = new List<SimJsonAdventQuestMenuData>();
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
					__list.Add(SimJsonAdventQuestMenuDataSerializer.DeserializeJsonReader(__reader));
				}
				__data.advent = __list.ToArray();
			}
				break;
			default:
				#if ENABLE_SYSJSONUTIL
				SysJsonUtil.CheckOptionParams("SimJsonQuestMenu", __token.GetString(), __reader);
				#endif // ENABLE_SYSJSONUTIL
				break;
			}
		}

		return __data;
	}

	public static SysJsonData SerializeJsonData(SimJsonQuestMenu __data)
	{
		SysJsonData __json = SysJsonData.CreateDictionary();

		__json["res"] = (long)__data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = (long)__data.stat;
		foreach (SimJsonBannerData item in __data.banners)
		{
			__json["banners"].Add(SimJsonBannerDataSerializer.Serialize(item));
		}
		__json["isBadge"] = __data.isBadge;
		__json["isFrog"] = __data.isFrog;
		foreach (SimJsonSupportItemData item in __data.supportItem)
		{
			__json["supportItem"].Add(SimJsonSupportItemDataSerializer.Serialize(item));
		}
		foreach (SimJsonAdventQuestMenuData item in __data.advent)
		{
			__json["advent"].Add(SimJsonAdventQuestMenuDataSerializer.Serialize(item));
		}

		return __json;
	}
}
public class SimSeqDummyServerQuestMenu : SimSeqHttpDummyServerBase
{
	public SimSeqDummyServerQuestMenu(SimSeqHttpRequestQuestMenu request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonQuestMenu __json = new SimJsonQuestMenu();
		Done(__json);
		return;
	}
	private SimSeqHttpRequestQuestMenu request_;
}
} // namespace Simulation

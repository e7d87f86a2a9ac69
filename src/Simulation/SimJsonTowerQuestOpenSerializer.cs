/*
 * Converts SimJsonTowerQuestOpen to and from JSON. The deserializer reads key and value token
 * pairs until the object closes and fills res, msg and stat. The serializer writes those three
 * into a dictionary, which Serialize turns into text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTowerQuestOpenSerializer
	{
		public static string Serialize(SimJsonTowerQuestOpen __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTowerQuestOpen DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTowerQuestOpen();
			for(;;)
			{
				// An opening brace is skipped, and a closing brace or end of text ends the read.
				// Any fields not seen by then keep 0 or an empty string.
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "res":
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTowerQuestOpen",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTowerQuestOpen __data)
		{
			var sysd_17	= SysJsonData.CreateDictionary();
			sysd_17["res"]	= (SysJsonData)(__data.res);
			sysd_17["msg"]	= (SysJsonData)(__data.msg);
			sysd_17["stat"]	= (SysJsonData)(__data.stat);
			return sysd_17;
		}
	}
}

/*
 * Converts SimJsonTowerQuestReset to and from JSON. DeserializeJsonReader consumes tokens from the
 * given reader and sets res, msg and stat by key. SerializeJsonData writes the same three keys
 * into a dictionary that Serialize renders.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTowerQuestResetSerializer
	{
		public static string Serialize(SimJsonTowerQuestReset __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTowerQuestReset DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTowerQuestReset();
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "res":
					// The long value is cast to int. In the default unchecked context an
					// out-of-range number wraps, so 4294967297 becomes 1.
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTowerQuestReset",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTowerQuestReset __data)
		{
			var sysd_18	= SysJsonData.CreateDictionary();
			sysd_18["res"]	= (SysJsonData)(__data.res);
			sysd_18["msg"]	= (SysJsonData)(__data.msg);
			sysd_18["stat"]	= (SysJsonData)(__data.stat);
			return sysd_18;
		}
	}
}

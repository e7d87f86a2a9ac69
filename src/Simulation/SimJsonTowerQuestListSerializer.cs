/*
 * Converts SimJsonTowerQuestList to and from JSON. Scalar keys are read directly. The questData
 * array hands each element to SimJsonTowerQuestDataSerializer on the same reader, and serializing
 * passes each element through that serializer's Serialize.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTowerQuestListSerializer
	{
		public static string Serialize(SimJsonTowerQuestList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTowerQuestList DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTowerQuestList();
			for(;;)
			{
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
				case "questData":
					var tmp_list_questData = new System.Collections.Generic.List<SimJsonTowerQuestData>();
					for(;;)
					{
						// Trace for [{...},{...}]: ArrayBegin is skipped, and the next token is
						// the first element's ObjectBegin, which is consumed here. The element
						// deserializer then starts at that element's first key and returns at its
						// ObjectEnd. The loop reads the second ObjectBegin the same way, and
						// ArrayEnd finally stops it with two entries.
						var elementToken = __reader.GetToken();
						if(elementToken.type == SysJsonToken.Type.ArrayBegin){continue;}
						if(elementToken.type == SysJsonToken.Type.ArrayEnd){break;}
						if(elementToken.type == SysJsonToken.Type.EndOfText){break;}
						tmp_list_questData.Add(	SimJsonTowerQuestDataSerializer.DeserializeJsonReader(__reader));
					}
					
					data.questData = tmp_list_questData.ToArray();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTowerQuestList",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTowerQuestList __data)
		{
			var sysd_15	= SysJsonData.CreateDictionary();
			sysd_15["res"]	= (SysJsonData)(__data.res);
			sysd_15["msg"]	= (SysJsonData)(__data.msg);
			sysd_15["stat"]	= (SysJsonData)(__data.stat);
			foreach(var sys_elem_16 in __data.questData){
				sysd_15["questData"].Add((SysJsonData)(SimJsonTowerQuestDataSerializer.Serialize(sys_elem_16)));
			}
			return sysd_15;
		}
	}
}

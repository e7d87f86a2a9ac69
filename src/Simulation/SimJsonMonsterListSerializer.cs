/*
 * Reads and writes the monster list reply: a res/msg/stat header plus an array of monsterpedia
 * entries. The array is read with an inner token loop, and each element is handed to
 * SimJsonMonsterpediaItemDataSerializer on the same reader. On writing, every element is
 * serialized and appended under "monsters".
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterListSerializer
	{
		public static string Serialize(SimJsonMonsterList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterList __data = new SimJsonMonsterList();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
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
				case "monsters":
					{
						List<SimJsonMonsterpediaItemData> __list = new List<SimJsonMonsterpediaItemData>();
						// The inner loop skips ArrayBegin and stops at ArrayEnd or the end of
						// input. Any other token starts an element.
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// The element reader continues from the token just consumed and
							// returns after that element's ObjectEnd.
							__list.Add(SimJsonMonsterpediaItemDataSerializer.DeserializeJsonReader(__reader));
						}
						// An empty JSON array gives a zero-length array, not null. If the key is
						// absent, monsters is left as constructed.
						__data.monsters = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterList", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterList __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["res"] = (long)__data.res;
			json["msg"] = __data.msg;
			json["stat"] = (long)__data.stat;
			// Entries are appended in array order, so a read followed by a write keeps the order.
			foreach (SimJsonMonsterpediaItemData v in __data.monsters)
			{
				json["monsters"].Add(SimJsonMonsterpediaItemDataSerializer.SerializeJsonData(v));
			}
			return json;
		}
	}
}

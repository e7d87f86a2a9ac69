/*
 * Converts a SimJsonAdventQuestList response (res, msg, stat, hash, an array of
 * SimJsonAdventQuestPage and three trailing ints) to and from DRAROTEC JSON. Each page is read and
 * written by SimJsonAdventQuestPageSerializer, which in turn calls the quest data serializers, so
 * one reader carries the whole nested tree.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAdventQuestListSerializer
	{
		public static string Serialize(SimJsonAdventQuestList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Reads until the top-level object closes. Nested pages consume their own closing braces,
		/// so the ObjectEnd that stops this loop is the list's own.
		/// </summary>
		public static SimJsonAdventQuestList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAdventQuestList __data = new SimJsonAdventQuestList();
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
				case "hash":
					__data.hash = __reader.GetToken().GetString();
					break;
				case "page":
					{
						// A new list per page key means a repeated key replaces the array, and an
						// empty JSON array gives a zero-length array.
						List<SimJsonAdventQuestPage> __list = new List<SimJsonAdventQuestPage>();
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
							// The page deserializer reads one page object off the same reader and
							// returns once that page closes.
							__list.Add(SimJsonAdventQuestPageSerializer.DeserializeJsonReader(__reader));
						}
						__data.page = __list.ToArray();
					}
					break;
				case "lastPage":
					__data.lastPage = (int)__reader.GetToken().GetLong();
					break;
				case "cleared":
					__data.cleared = (int)__reader.GetToken().GetLong();
					break;
				case "cutin":
					__data.cutin = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAdventQuestList", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAdventQuestList __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["res"] = (long)__data.res;
			json["msg"] = __data.msg;
			json["stat"] = (long)__data.stat;
			json["hash"] = __data.hash;
			// page must be non-null, since foreach over a null array throws. Pages are added in
			// array order.
			foreach (SimJsonAdventQuestPage v in __data.page)
			{
				json["page"].Add(SimJsonAdventQuestPageSerializer.SerializeJsonData(v));
			}
			json["lastPage"] = (long)__data.lastPage;
			json["cleared"] = (long)__data.cleared;
			json["cutin"] = (long)__data.cutin;
			return json;
		}
	}
}

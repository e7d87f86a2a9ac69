/*
 * Converts a SimJsonAbilitySearchData record (id, type, title, text and two resist condition ids)
 * to and from DRAROTEC JSON. DeserializeJsonReader fills a new instance from a token stream, and
 * SerializeJsonData builds the dictionary that Serialize turns into text.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAbilitySearchDataSerializer
	{
		public static string Serialize(SimJsonAbilitySearchData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Stops at the first ObjectEnd or End token. Any other token is read as a key and the next
		/// token as its value, so a missing key leaves that field at its starting value.
		/// </summary>
		public static SimJsonAbilitySearchData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAbilitySearchData __data = new SimJsonAbilitySearchData();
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
				case "id":
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				case "type":
					__data.type = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					__data.title = __reader.GetToken().GetString();
					break;
				case "text":
					__data.text = __reader.GetToken().GetString();
					break;
				case "resist_cond_short_id":
					__data.resist_cond_short_id = (int)__reader.GetToken().GetLong();
					break;
				case "resist_cond_avoid_id":
					__data.resist_cond_avoid_id = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Keys not matched above are passed to CheckOptionParams together with the
					// type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAbilitySearchData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAbilitySearchData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// All six fields are written, with the int ones widened to long.
			json["id"] = (long)__data.id;
			json["type"] = (long)__data.type;
			json["title"] = __data.title;
			json["text"] = __data.text;
			json["resist_cond_short_id"] = (long)__data.resist_cond_short_id;
			json["resist_cond_avoid_id"] = (long)__data.resist_cond_avoid_id;
			return json;
		}
	}
}

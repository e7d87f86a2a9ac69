/*
 * Maps one SimJsonAbilityMoncoreBaseData record to and from DRAROTEC JSON, with one field per key.
 * DeserializeJsonReader pulls tokens from the caller's reader and fills a new instance.
 * SerializeJsonData builds a dictionary node, which Serialize renders as text. Both methods must
 * use the same key names for a round trip to hold.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAbilityMoncoreBaseDataSerializer
	{
		public static string Serialize(SimJsonAbilityMoncoreBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Treats each token that is not a brace or End as a key and the very next token as its
		/// value. Keys may come in any order, a repeated key overwrites the earlier value, and a
		/// missing key leaves its field as the new instance starts it.
		/// </summary>
		public static SimJsonAbilityMoncoreBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAbilityMoncoreBaseData __data = new SimJsonAbilityMoncoreBaseData();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				// Skipping the opening brace lets the caller pass the reader either before it or
				// just after it.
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
				case "monsterId":
					// Integers arrive as long, and the (int) cast narrows them, so values outside
					// int range are not kept.
					__data.monsterId = (int)__reader.GetToken().GetLong();
					break;
				case "effect_type":
					__data.effect_type = (int)__reader.GetToken().GetLong();
					break;
				case "effect_id":
					__data.effect_id = (int)__reader.GetToken().GetLong();
					break;
				case "effectNo":
					__data.effectNo = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				case "detail":
					__data.detail = __reader.GetToken().GetString();
					break;
				case "level_max":
					__data.level_max = (int)__reader.GetToken().GetLong();
					break;
				case "level_curve":
					// This is the one fractional field: it is read as double and narrowed to
					// float.
					__data.level_curve = (float)__reader.GetToken().GetDouble();
					break;
				case "effect1_min":
					__data.effect1_min = (int)__reader.GetToken().GetLong();
					break;
				case "effect1_max":
					__data.effect1_max = (int)__reader.GetToken().GetLong();
					break;
				case "effect2_min":
					__data.effect2_min = (int)__reader.GetToken().GetLong();
					break;
				case "effect2_max":
					__data.effect2_max = (int)__reader.GetToken().GetLong();
					break;
				case "effect3_min":
					__data.effect3_min = (int)__reader.GetToken().GetLong();
					break;
				case "effect3_max":
					__data.effect3_max = (int)__reader.GetToken().GetLong();
					break;
				case "effect4_min":
					__data.effect4_min = (int)__reader.GetToken().GetLong();
					break;
				case "effect4_max":
					__data.effect4_max = (int)__reader.GetToken().GetLong();
					break;
				case "damage_max_min":
					__data.damage_max_min = (int)__reader.GetToken().GetLong();
					break;
				case "damage_max_max":
					__data.damage_max_max = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unlisted keys go to CheckOptionParams with this type's name and the reader,
					// and the loop then goes on with the next token.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAbilityMoncoreBaseData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAbilityMoncoreBaseData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Every field is written: the ints widen to long and level_curve widens to double,
			// mirroring the reads above.
			json["monsterId"] = (long)__data.monsterId;
			json["effect_type"] = (long)__data.effect_type;
			json["effect_id"] = (long)__data.effect_id;
			json["effectNo"] = (long)__data.effectNo;
			json["name"] = __data.name;
			json["detail"] = __data.detail;
			json["level_max"] = (long)__data.level_max;
			json["level_curve"] = (double)__data.level_curve;
			json["effect1_min"] = (long)__data.effect1_min;
			json["effect1_max"] = (long)__data.effect1_max;
			json["effect2_min"] = (long)__data.effect2_min;
			json["effect2_max"] = (long)__data.effect2_max;
			json["effect3_min"] = (long)__data.effect3_min;
			json["effect3_max"] = (long)__data.effect3_max;
			json["effect4_min"] = (long)__data.effect4_min;
			json["effect4_max"] = (long)__data.effect4_max;
			json["damage_max_min"] = (long)__data.damage_max_min;
			json["damage_max_max"] = (long)__data.damage_max_max;
			return json;
		}
	}
}

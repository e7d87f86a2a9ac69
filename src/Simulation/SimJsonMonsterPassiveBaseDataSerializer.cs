/*
 * Converts a passive ability definition, made up of six int fields and a name and a detail string.
 * The reader fills the fields from key/value token pairs until the object closes. The writer emits
 * the same keys with the ints widened to long. No field is nested, so only one reader loop and one
 * dictionary are involved.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterPassiveBaseDataSerializer
	{
		public static string Serialize(SimJsonMonsterPassiveBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterPassiveBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterPassiveBaseData __data = new SimJsonMonsterPassiveBaseData();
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
				// Only keys reach the switch. Each case then takes exactly one value token, so the
				// next pass starts on a key again.
				switch (token.GetString())
				{
				case "id":
					// The long from JSON is cast to int with no range check, and the same applies
					// to every int field of this type.
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				case "affectId":
					__data.affectId = (int)__reader.GetToken().GetLong();
					break;
				case "affectValue1":
					__data.affectValue1 = (int)__reader.GetToken().GetLong();
					break;
				case "affectValue2":
					__data.affectValue2 = (int)__reader.GetToken().GetLong();
					break;
				case "iconId":
					__data.iconId = (int)__reader.GetToken().GetLong();
					break;
				case "dispValue":
					__data.dispValue = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				case "detail":
					__data.detail = __reader.GetToken().GetString();
					break;
				default:
					// An unknown key is reported with the type name
					// "SimJsonMonsterPassiveBaseData". Whether that throws or skips depends on
					// CheckOptionParams.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterPassiveBaseData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterPassiveBaseData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Keys are written in declaration order, and the long casts mirror GetLong on the
			// reading side.
			json["id"] = (long)__data.id;
			json["affectId"] = (long)__data.affectId;
			json["affectValue1"] = (long)__data.affectValue1;
			json["affectValue2"] = (long)__data.affectValue2;
			json["iconId"] = (long)__data.iconId;
			json["dispValue"] = (long)__data.dispValue;
			json["name"] = __data.name;
			json["detail"] = __data.detail;
			return json;
		}
	}
}

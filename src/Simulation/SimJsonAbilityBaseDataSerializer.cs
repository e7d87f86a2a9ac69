/*
 * Converts SimJsonAbilityBaseData to and from JSON, with one fixed key per field. The reader walks
 * tokens from SysJsonReader key by key, and the writer emits the same keys. Because of this, a
 * written object reads back into the same field values.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAbilityBaseDataSerializer
	{
		public static string Serialize(SimJsonAbilityBaseData __data)
		{
			// Builds the dictionary with SerializeJsonData and turns it into text.
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonAbilityBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Fields whose keys never appear keep the values of a newly constructed object.
			SimJsonAbilityBaseData __data = new SimJsonAbilityBaseData();
			while (true)
			{
				// Each pass reads a key token, and the matching case reads the value token right
				// after it.
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				// Stops at the end of this object or at the end of the input.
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
					// Integer values are read as long and cast to int, so a value outside int
					// range is narrowed by the cast.
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				case "premiseId1":
					__data.premiseId1 = (int)__reader.GetToken().GetLong();
					break;
				case "premiseVal1":
					__data.premiseVal1 = (int)__reader.GetToken().GetLong();
					break;
				case "condId1":
					__data.condId1 = (int)__reader.GetToken().GetLong();
					break;
				case "weapon1":
					__data.weapon1 = (int)__reader.GetToken().GetLong();
					break;
				case "classis1":
					__data.classis1 = (int)__reader.GetToken().GetLong();
					break;
				case "familia1":
					__data.familia1 = (int)__reader.GetToken().GetLong();
					break;
				case "statusCondition1":
					__data.statusCondition1 = (int)__reader.GetToken().GetLong();
					break;
				case "affectId1":
					__data.affectId1 = (int)__reader.GetToken().GetLong();
					break;
				case "premiseId2":
					__data.premiseId2 = (int)__reader.GetToken().GetLong();
					break;
				case "premiseVal2":
					__data.premiseVal2 = (int)__reader.GetToken().GetLong();
					break;
				case "condId2":
					__data.condId2 = (int)__reader.GetToken().GetLong();
					break;
				case "weapon2":
					__data.weapon2 = (int)__reader.GetToken().GetLong();
					break;
				case "classis2":
					__data.classis2 = (int)__reader.GetToken().GetLong();
					break;
				case "familia2":
					__data.familia2 = (int)__reader.GetToken().GetLong();
					break;
				case "statusCondition2":
					__data.statusCondition2 = (int)__reader.GetToken().GetLong();
					break;
				case "affectId2":
					__data.affectId2 = (int)__reader.GetToken().GetLong();
					break;
				case "affectRate":
					__data.affectRate = (int)__reader.GetToken().GetLong();
					break;
				case "affectTime":
					// The only floating-point field is read as double and narrowed to float.
					__data.affectTime = (float)__reader.GetToken().GetDouble();
					break;
				case "affectExp":
					__data.affectExp = (int)__reader.GetToken().GetLong();
					break;
				case "param1":
					__data.param1 = (int)__reader.GetToken().GetLong();
					break;
				case "param2":
					__data.param2 = (int)__reader.GetToken().GetLong();
					break;
				case "option1":
					__data.option1 = (int)__reader.GetToken().GetLong();
					break;
				case "option2":
					__data.option2 = (int)__reader.GetToken().GetLong();
					break;
				case "condParam":
					__data.condParam = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					// Strings are taken as given; a repeated key overwrites the earlier value.
					__data.name = __reader.GetToken().GetString();
					break;
				case "detail":
					__data.detail = __reader.GetToken().GetString();
					break;
				default:
					// Any unknown key goes to SysJsonUtil.CheckOptionParams along with the type
					// name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAbilityBaseData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAbilityBaseData __data)
		{
			// Ints widen to long and the float widens to double, the forms the reader expects, so
			// writing loses nothing.
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = (long)__data.id;
			json["premiseId1"] = (long)__data.premiseId1;
			json["premiseVal1"] = (long)__data.premiseVal1;
			json["condId1"] = (long)__data.condId1;
			json["weapon1"] = (long)__data.weapon1;
			json["classis1"] = (long)__data.classis1;
			json["familia1"] = (long)__data.familia1;
			json["statusCondition1"] = (long)__data.statusCondition1;
			json["affectId1"] = (long)__data.affectId1;
			json["premiseId2"] = (long)__data.premiseId2;
			json["premiseVal2"] = (long)__data.premiseVal2;
			json["condId2"] = (long)__data.condId2;
			json["weapon2"] = (long)__data.weapon2;
			json["classis2"] = (long)__data.classis2;
			json["familia2"] = (long)__data.familia2;
			json["statusCondition2"] = (long)__data.statusCondition2;
			json["affectId2"] = (long)__data.affectId2;
			json["affectRate"] = (long)__data.affectRate;
			json["affectTime"] = (double)__data.affectTime;
			json["affectExp"] = (long)__data.affectExp;
			json["param1"] = (long)__data.param1;
			json["param2"] = (long)__data.param2;
			json["option1"] = (long)__data.option1;
			json["option2"] = (long)__data.option2;
			json["condParam"] = (long)__data.condParam;
			// Strings are stored as they are.
			json["name"] = __data.name;
			json["detail"] = __data.detail;
			return json;
		}
	}
}

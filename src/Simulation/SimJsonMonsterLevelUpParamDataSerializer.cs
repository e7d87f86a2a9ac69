/*
 * Holds the parameters of one monster level-up curve: two int settings and four float
 * coefficients. They are read from a token stream and written back as a JSON dictionary. Ints
 * travel as long and floats travel as double.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterLevelUpParamDataSerializer
	{
		public static string Serialize(SimJsonMonsterLevelUpParamData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterLevelUpParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterLevelUpParamData __data = new SimJsonMonsterLevelUpParamData();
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
				case "levelUpItem":
					__data.levelUpItem = (int)__reader.GetToken().GetLong();
					break;
				case "growthType":
					__data.growthType = (int)__reader.GetToken().GetLong();
					break;
				case "initialValue":
					// The double is narrowed to float, so precision beyond float is lost on
					// reading.
					__data.initialValue = (float)__reader.GetToken().GetDouble();
					break;
				case "ascendingCurve":
					__data.ascendingCurve = (float)__reader.GetToken().GetDouble();
					break;
				case "rateOfClimb":
					__data.rateOfClimb = (float)__reader.GetToken().GetDouble();
					break;
				case "monotonicIncrease":
					__data.monotonicIncrease = (float)__reader.GetToken().GetDouble();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterLevelUpParamData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterLevelUpParamData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Ints are widened to long before storing, to match the GetLong used on reading.
			json["levelUpItem"] = (long)__data.levelUpItem;
			json["growthType"] = (long)__data.growthType;
			// Widening float to double does not restore the lost digits. For example, 0.1 read as
			// float and written back comes out as about 0.10000000149011612.
			json["initialValue"] = (double)__data.initialValue;
			json["ascendingCurve"] = (double)__data.ascendingCurve;
			json["rateOfClimb"] = (double)__data.rateOfClimb;
			json["monotonicIncrease"] = (double)__data.monotonicIncrease;
			return json;
		}
	}
}

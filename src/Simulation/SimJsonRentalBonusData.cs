/*
 * Holds two int counters and converts them to and from JSON. DeserializeJsonReader pulls tokens
 * from a SysJsonReader to fill a new instance. SerializeJsonData builds a dictionary under the
 * same two keys, and Serialize renders that dictionary as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonRentalBonusData
	{
		public int rentalNum;
		public int rewardNum;
	}

	public class SimJsonRentalBonusDataSerializer
	{
		public static string Serialize(SimJsonRentalBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonRentalBonusData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonRentalBonusData __output = new SimJsonRentalBonusData();
			// Keys may come in any order. Each recognized key consumes exactly one more token as
			// its value, and a key that never appears leaves its field at 0.
			while(true)
			{
				SysJsonToken __token = __reader.GetToken();
				if(__token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if(__token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if(__token.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				switch(__token.GetString())
				{
				case "rentalNum":
					{
						// The number is read as a long and cast to int, so a value outside int
						// range does not keep its value in the field.
						__output.rentalNum = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "rewardNum":
					{
						__output.rewardNum = (int)(__reader.GetToken().GetLong());
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonRentalBonusData", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonRentalBonusData __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["rentalNum"] = (long)(__data.rentalNum);
			__output["rewardNum"] = (long)(__data.rewardNum);
			return __output;
		}
	}
}

/*
 * Describes one reward entry (item id, amount, first-time flag, an item parameter and two effect
 * numbers) and converts it to and from JSON. Deserializing reads key and value token pairs until
 * the object closes. Serializing writes the six fields into a dictionary, with each int widened to
 * long. Two state constants sit on the class, but none of the six fields uses them.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonRewardData
	{
		/// <summary>A login bonus day's status: already got, and the one received today.</summary>
		public const int REWARD_STATE_GET = 1;
		public const int REWARD_STATE_RECEIVE = 2;
		public int itemId;
		public int num;
		/// <summary>
		/// Read with GetBool and written as a bool. All other fields pass through long.
		/// </summary>
		public bool isFirst;
		public int itemParameter;
		public int effect;
		public int visualEffect;
	}

	public class SimJsonRewardDataSerializer
	{
		public static string Serialize(SimJsonRewardData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonRewardData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonRewardData __output = new SimJsonRewardData();
			// Tokens are read until ObjectEnd or EOF. An ObjectBegin anywhere in the stream is
			// skipped rather than treated as a key.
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
				case "itemId":
					{
						// The value is read as a long and cast to int, so numbers beyond int range
						// don't keep their value here.
						__output.itemId = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "num":
					{
						__output.num = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "isFirst":
					{
						__output.isFirst = (__reader.GetToken().GetBool());
					}
					break;
				case "itemParameter":
					{
						__output.itemParameter = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "effect":
					{
						__output.effect = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "visualEffect":
					{
						__output.visualEffect = (int)(__reader.GetToken().GetLong());
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonRewardData", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonRewardData __data)
		{
			// Writes all six keys every time, including fields still at 0 or false.
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["itemId"] = (long)(__data.itemId);
			__output["num"] = (long)(__data.num);
			__output["isFirst"] = (__data.isFirst);
			__output["itemParameter"] = (long)(__data.itemParameter);
			__output["effect"] = (long)(__data.effect);
			__output["visualEffect"] = (long)(__data.visualEffect);
			return __output;
		}
	}
}

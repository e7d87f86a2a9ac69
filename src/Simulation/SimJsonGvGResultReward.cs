/*
 * Holds a title string and a nested multi-reward object, and converts that pair to and from the
 * DRAROTEC JSON types. Deserialization walks key tokens until ObjectEnd or Error, reads title as a
 * string and hands the reader to the nested reward serializer for reward. Other keys go to
 * CheckOptionParams. Serialization writes both keys, with the reward turned into a nested JSON
 * node.
 */
using System;


namespace Simulation
{
	public class SimJsonGvGResultReward
	{
		public string title = string.Empty;
		/// <summary>
		/// Starts as a new object, so an absent reward key still leaves a non-null reward.
		/// </summary>
		public SimJsonMultiRewardData reward = new SimJsonMultiRewardData();

	}

	
	// Serializer.
	public class SimJsonGvGResultRewardSerializer
	{
		public static string Serialize(SimJsonGvGResultReward __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGvGResultReward DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGResultReward();
			for (;;)
			{
				var tk = __reader.GetToken();
				if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.Error)
				{
					break;
				}

				switch (tk.GetString())
				{
					case "title":
						data.title = __reader.GetToken().GetString();
						break;
					case "reward":
						data.reward = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGResultReward", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGResultReward __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			result["title"] = __data.title;
			result["reward"] = SimJsonMultiRewardDataSerializer.SerializeJsonData(__data.reward);
			return result;
		}
 }
}

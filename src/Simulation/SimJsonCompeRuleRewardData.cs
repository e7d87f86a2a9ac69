/*
 * Wraps one reward group, a list of SimJsonRewardData, and converts it to and from JSON.
 * SimJsonCompeRuleDataSerializer calls this parser once per element of a rule's reward list, on
 * the same reader. The parser must therefore stop at the group's ObjectEnd, so that the caller's
 * list loop resumes at the next element or at ArrayEnd.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeRuleRewardData
public class SimJsonCompeRuleRewardData
{

	public SimJsonRewardData[] reward = new SimJsonRewardData[0];

}


/// json.SimJsonCompeRuleRewardData parser
public class SimJsonCompeRuleRewardDataSerializer
{
	/// 文字列化
	public static string Serialize(SimJsonCompeRuleRewardData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// reader から object 化 デフォルトのパーサ
	public static SimJsonCompeRuleRewardData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		// If the reward key is absent, the group keeps an empty array.
		SimJsonCompeRuleRewardData __data = new SimJsonCompeRuleRewardData();

		for(;;)
		{
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
			{
				break;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.EOF)
			{
				break;
			}
			switch(__token.GetString())
			{
				case "reward":
				{
					System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
					// Each element token, normally ObjectBegin, is consumed here before
					// SimJsonRewardDataSerializer reads the element's keys.
					for(;;)
					{
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.EOF)
						{
							break;
						}
						__list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.reward = __list.ToArray();
					break;
				}
				default:
				{
					// Unknown keys are handed to CheckOptionParams and are not stored.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeRuleRewardData", __token.GetString(), __reader);
					break;
				}
			}
		}

		return __data;
	}

	/// data から SysJsonData 化
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeRuleRewardData __data)
	{
		DRAROTEC.SysJsonData __object = DRAROTEC.SysJsonData.CreateDictionary();
		// An empty reward array adds no elements.
		foreach(var __element in __data.reward)
		{
			__object["reward"].Add(SimJsonRewardDataSerializer.Serialize(__element));
		}

		return __object;
	}

} // class SimJsonCompeRuleRewardDataSerializer


#pragma warning restore 219, 414
}

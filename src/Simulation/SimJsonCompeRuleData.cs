/*
 * Holds a competition's rule description and maps it to and from JSON. The description is a title
 * and rule text, a list of reward groups, and two int lists. The parser walks a shared
 * SysJsonReader key by key. It reads the number lists inline and delegates each reward group to
 * SimJsonCompeRuleRewardDataSerializer on the same reader. The writer builds a dictionary node
 * with the same five keys the parser accepts.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeRuleData
public class SimJsonCompeRuleData
{

	public string title = string.Empty;
	public string rule = string.Empty;
	public SimJsonCompeRuleRewardData[] reward = new SimJsonCompeRuleRewardData[0];
	/// <summary>
	/// Filled from a JSON array of numbers, keeping the order in which they were read.
	/// </summary>
	public int[] rankPoint = new int[0];
	public int[] orderPoint = new int[0];

}


/// json.SimJsonCompeRuleData parser
public class SimJsonCompeRuleDataSerializer
{
	/// 文字列化
	public static string Serialize(SimJsonCompeRuleData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// reader から object 化 デフォルトのパーサ
	public static SimJsonCompeRuleData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonCompeRuleData __data = new SimJsonCompeRuleData();

		// ObjectBegin is skipped and ObjectEnd or EOF stops the loop; every other token is a key
		// whose value the matching case reads next.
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
				case "title":
				{
					__data.title = __reader.GetToken().GetString();
					break;
				}
				case "rule":
				{
					__data.rule = __reader.GetToken().GetString();
					break;
				}
				case "reward":
				{
					System.Collections.Generic.List<SimJsonCompeRuleRewardData> __list = new System.Collections.Generic.List<SimJsonCompeRuleRewardData>();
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
						__list.Add(SimJsonCompeRuleRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.reward = __list.ToArray();
					break;
				}
				case "rankPoint":
				{
					System.Collections.Generic.List<int> __list = new System.Collections.Generic.List<int>();
					// Unlike the object lists, here the loop's own token is the element value, so
					// each number token after ArrayBegin is read directly and cast from long to
					// int. For [10, 20, 30], rankPoint becomes {10, 20, 30}.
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
							// An EOF inside the list ends it, keeping the values read so far.
							break;
						}
						__list.Add((int)__token2.GetLong());
					}
					__data.rankPoint = __list.ToArray();
					break;
				}
				case "orderPoint":
				{
					System.Collections.Generic.List<int> __list = new System.Collections.Generic.List<int>();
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
						__list.Add((int)__token2.GetLong());
					}
					__data.orderPoint = __list.ToArray();
					break;
				}
				default:
				{
					// An unknown key goes to CheckOptionParams with this class name, and nothing
					// is stored for it.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeRuleData", __token.GetString(), __reader);
					break;
				}
			}
		}

		return __data;
	}

	/// data から SysJsonData 化
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeRuleData __data)
	{
		// Each int list element is added as a number, while reward groups go through their own
		// serializer.
		DRAROTEC.SysJsonData __object = DRAROTEC.SysJsonData.CreateDictionary();
		__object["title"] = __data.title;
		__object["rule"] = __data.rule;
		foreach(var __element in __data.reward)
		{
			__object["reward"].Add(SimJsonCompeRuleRewardDataSerializer.Serialize(__element));
		}
		foreach(var __element in __data.rankPoint)
		{
			__object["rankPoint"].Add(__element);
		}
		foreach(var __element in __data.orderPoint)
		{
			__object["orderPoint"].Add(__element);
		}

		return __object;
	}

} // class SimJsonCompeRuleDataSerializer


#pragma warning restore 219, 414
}

/*
 * Reads and writes SimJsonExploreInfo as JSON. DeserializeJsonReader walks the response object key
 * by key. It hands the data object to SimJsonExploreDataSerializer, and each reward and bonus
 * element to its own serializer, all on the same reader. SerializeJsonData rebuilds the same shape
 * as nested dictionary nodes, and Serialize renders it as text.
 */
namespace Simulation {
	/// <summary>フィールド探索データ</summary>
	public class SimJsonExploreInfoSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreInfo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Keys missing from the response leave these defaults: res and stat at 0, msg empty, a
			// default detail record and empty arrays.
			SimJsonExploreInfo result = new SimJsonExploreInfo();
			while(true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(token.type == DRAROTEC.SysJsonToken.Type.Null)
				{
					break;
				}
	
				switch(token.GetString())
				{
				case "res":
					result.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					result.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					result.stat = (int)__reader.GetToken().GetLong();
					break;
				case "data":
					// The data value is not read here. The nested reader takes the following
					// tokens itself, and a JSON null there yields a default detail record.
					result.data = SimJsonExploreDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "reward":
					// Reads elements one at a time until ArrayEnd, skipping ArrayBegin. A null
					// value for reward gives an empty array.
					System.Collections.Generic.List<SimJsonExploreRewardData> __rewardList = new System.Collections.Generic.List<SimJsonExploreRewardData>();
					while(true)
					{
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.Null)
						{
							break;
						}
						// The opening token of each element has already been consumed, so the
						// nested reader resumes from the element's keys.
						__rewardList.Add(SimJsonExploreRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					result.reward = __rewardList.ToArray();
					break;
				case "bonus":
					System.Collections.Generic.List<SimJsonExploreBonusData> __bonusList = new System.Collections.Generic.List<SimJsonExploreBonusData>();
					while(true)
					{
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.Null)
						{
							break;
						}
						// Follows the same loop as reward, with each element read by
						// SimJsonExploreBonusDataSerializer.
						__bonusList.Add(SimJsonExploreBonusDataSerializer.DeserializeJsonReader(__reader));
					}
					result.bonus = __bonusList.ToArray();
					break;
				default:
					// Unknown keys are passed to CheckOptionParams together with the reader and
					// this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreInfo", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreInfo __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			// Stores the nested object as a nested JsonData node.
			result["data"] = SimJsonExploreDataSerializer.SerializeJsonData(__data.data);
			// Each reward is appended to the reward entry as a nested node. The bonus loop below
			// writes its elements the same way.
			foreach(SimJsonExploreRewardData __value in __data.reward)
			{
				result["reward"].Add(SimJsonExploreRewardDataSerializer.SerializeJsonData(__value));
			}
			foreach(SimJsonExploreBonusData __value in __data.bonus)
			{
				result["bonus"].Add(SimJsonExploreBonusDataSerializer.SerializeJsonData(__value));
			}
			return result;
		}
	}
}

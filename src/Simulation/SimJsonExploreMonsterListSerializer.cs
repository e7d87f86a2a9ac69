/*
 * Converts the explored-monster list response to and from JSON. Reading matches res, msg and stat,
 * and hands each monsters element to SimJsonBreedMonsterDataSerializer on the same reader. Writing
 * sets the status fields and appends each monster as the text returned by that serializer's
 * Serialize.
 */
namespace Simulation {
	/// <summary>フィールド探索モンスター一覧データ</summary>
	public class SimJsonExploreMonsterListSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreMonsterList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreMonsterList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Absent keys keep zero codes, an empty message and an empty monsters array.
			SimJsonExploreMonsterList result = new SimJsonExploreMonsterList();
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
				case "monsters":
					// Reads elements until ArrayEnd, skipping ArrayBegin. A null value for
					// monsters leaves an empty array.
					System.Collections.Generic.List<SimJsonBreedMonsterData> __monstersList = new System.Collections.Generic.List<SimJsonBreedMonsterData>();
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
						// The element's opening token has already been consumed, so the nested
						// reader goes on from its keys.
						__monstersList.Add(SimJsonBreedMonsterDataSerializer.DeserializeJsonReader(__reader));
					}
					result.monsters = __monstersList.ToArray();
					break;
				default:
					// Unknown keys go to CheckOptionParams with this type's name and the reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreMonsterList", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreMonsterList __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			foreach(SimJsonBreedMonsterData __value in __data.monsters)
			{
				result["monsters"].Add(SimJsonBreedMonsterDataSerializer.Serialize(__value));
			}
			return result;
		}
	}
}

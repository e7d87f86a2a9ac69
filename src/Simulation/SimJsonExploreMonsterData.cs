/*
 * Defines the monster record used in explore data and results, holding an id and a level, together
 * with its JSON converter. The converter reads the two keys from a shared token reader until the
 * object closes. It writes them back as a two-key dictionary node.
 */
namespace Simulation {
	/// <summary>フィールド探索モンスターデータ</summary>
	public class SimJsonExploreMonsterData
	{
		public int			monsterId;
		public int			monsterLv;
	}

	/// <summary>フィールド探索モンスターデータ</summary>
	public class SimJsonExploreMonsterDataSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreMonsterData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreMonsterData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// A Null token or missing keys leave monsterId and monsterLv at 0.
			SimJsonExploreMonsterData result = new SimJsonExploreMonsterData();
			while(true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				// ObjectBegin is skipped, so this reader works whether or not the caller has
				// already consumed the object's opening token.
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
				case "monsterId":
					// Values arrive as long and are narrowed to int.
					result.monsterId = (int)__reader.GetToken().GetLong();
					break;
				case "monsterLv":
					result.monsterLv = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Any other key goes to CheckOptionParams with this type's name and the
					// reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreMonsterData", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreMonsterData __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["monsterId"] = __data.monsterId;
			result["monsterLv"] = __data.monsterLv;
			return result;
		}
	}
}

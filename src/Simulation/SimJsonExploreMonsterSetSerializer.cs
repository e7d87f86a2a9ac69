/*
 * Converts the monster-registration response to and from JSON. It has only status fields: the
 * reader matches res, msg and stat until the object closes, and the writer emits those three keys.
 */
namespace Simulation {
	/// <summary>探索に行かせるモンスターを登録する</summary>
	public class SimJsonExploreMonsterSetSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreMonsterSet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreMonsterSet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// A Null token or missing keys leave res and stat at 0 and msg empty.
			SimJsonExploreMonsterSet result = new SimJsonExploreMonsterSet();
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
					// Codes arrive as long and are narrowed to int.
					result.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					result.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					result.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Any other key goes to CheckOptionParams with this type's name and the
					// reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreMonsterSet", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreMonsterSet __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			return result;
		}
	}
}

/*
 * Carries the UserRecoverBp reply, made of only the common res, msg and stat fields, and converts
 * it to and from DRAROTEC JSON. Deserialization reads key tokens in a loop, each followed by its
 * value token. Serialization writes the same three keys into a dictionary, and Serialize renders
 * it as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonUserRecoverBp {
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
	public class SimJsonUserRecoverBpSerializer {
		private static Dictionary<string,int> Optionparam;

		/// <summary>
		/// JSON化
		/// </summary>
		public static string Serialize( SimJsonUserRecoverBp __data ) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// SysJsonReaderクラスからデータを復元
		/// </summary>
		public static SimJsonUserRecoverBp DeserializeJsonReader( SysJsonReader __reader ) {
			SimJsonUserRecoverBp __data = new SimJsonUserRecoverBp();
			// An ObjectBegin token is skipped. ObjectEnd or Invalid ends the loop, and any unread
			// fields are left at their defaults.
			while (true) {
				SysJsonToken __token = __reader.GetToken();

				if(__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if (__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if (__token.type == SysJsonToken.Type.Invalid) {
					break;
				}
				
				switch ( __token.GetString() ) {
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				default :
					// Any other key goes, with the reader, to SysJsonUtil.CheckOptionParams.
					SysJsonUtil.CheckOptionParams("SimJsonUserRecoverBp", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// SysJsonDataクラスにデータを格納
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonUserRecoverBp __data ) {
			SysJsonData retJson = SysJsonData.CreateDictionary();
			retJson["res"] = (long)__data.res;
			retJson["msg"] = __data.msg;
			retJson["stat"] = (long)__data.stat;
			return retJson;
		}
	}
}

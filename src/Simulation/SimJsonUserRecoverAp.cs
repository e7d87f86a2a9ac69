/*
 * Carries the UserRecoverAp reply, holding old_val and new_val beside the common res, msg and
 * stat, and converts it to and from DRAROTEC JSON. DeserializeJsonReader matches key tokens and
 * reads the following token as the value. SerializeJsonData writes the five keys back, and
 * Serialize renders them as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonUserRecoverAp {
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int old_val;
		public int new_val;
	}
	public class SimJsonUserRecoverApSerializer {
		private static Dictionary<string,int> Optionparam;

		/// <summary>
		/// JSON化
		/// </summary>
		public static string Serialize( SimJsonUserRecoverAp __data ) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// SysJsonReaderクラスからデータを復元
		/// </summary>
		public static SimJsonUserRecoverAp DeserializeJsonReader( SysJsonReader __reader ) {
			SimJsonUserRecoverAp __data = new SimJsonUserRecoverAp();
			// The loop stops at ObjectEnd or Invalid. Keys absent from the input leave old_val and
			// new_val at zero, which a caller cannot tell apart from a real zero.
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
				case "old_val":
					__data.old_val = (int)__reader.GetToken().GetLong();
					break;
				case "new_val":
					__data.new_val = (int)__reader.GetToken().GetLong();
					break;
				default :
					// Unlisted keys are passed, with the reader, to SysJsonUtil.CheckOptionParams.
					SysJsonUtil.CheckOptionParams("SimJsonUserRecoverAp", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// SysJsonDataクラスにデータを格納
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonUserRecoverAp __data ) {
			SysJsonData retJson = SysJsonData.CreateDictionary();
			retJson["res"] = (long)__data.res;
			retJson["msg"] = __data.msg;
			retJson["stat"] = (long)__data.stat;
			// The cast widens int to long, so every stored value fits unchanged.
			retJson["old_val"] = (long)__data.old_val;
			retJson["new_val"] = (long)__data.new_val;
			return retJson;
		}
	}
}

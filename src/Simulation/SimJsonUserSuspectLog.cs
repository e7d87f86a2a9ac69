/*
 * Carries the UserSuspectLog reply, which is only res, msg and stat, and converts it between this
 * class and DRAROTEC JSON. DeserializeJsonReader maps key tokens to fields, and SerializeJsonData
 * with Serialize writes the three keys back out as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonUserSuspectLog {
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
	public class SimJsonUserSuspectLogSerializer {
		private static Dictionary<string,int> Optionparam;

		/// <summary>
		/// JSON化
		/// </summary>
		public static string Serialize( SimJsonUserSuspectLog __data ) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// SysJsonReaderクラスからデータを復元
		/// </summary>
		public static SimJsonUserSuspectLog DeserializeJsonReader( SysJsonReader __reader ) {
			SimJsonUserSuspectLog __data = new SimJsonUserSuspectLog();
			while (true) {
				// Each pass reads one key, and the matching case then reads one more token as its
				// value, so keys and values must alternate in the stream.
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
					// Other keys go to SysJsonUtil.CheckOptionParams together with the class name
					// and the reader.
					SysJsonUtil.CheckOptionParams("SimJsonUserSuspectLog", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// SysJsonDataクラスにデータを格納
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonUserSuspectLog __data ) {
			SysJsonData retJson = SysJsonData.CreateDictionary();
			retJson["res"] = (long)__data.res;
			retJson["msg"] = __data.msg;
			retJson["stat"] = (long)__data.stat;
			return retJson;
		}
	}
}

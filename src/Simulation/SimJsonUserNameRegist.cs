/*
 * Carries the reply to a user-name registration and converts it between this class and the
 * DRAROTEC JSON types. DeserializeJsonReader walks tokens from a SysJsonReader. It takes each
 * non-structural token as a key and reads the token after it as that key's value.
 * SerializeJsonData writes the same four keys into a dictionary, and Serialize turns that
 * dictionary into text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonUserNameRegist {
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int nextTutorialId;
	}
	public class SimJsonUserNameRegistSerializer {
		private static Dictionary<string,int> Optionparam;

		/// <summary>
		/// JSON化
		/// </summary>
		public static string Serialize( SimJsonUserNameRegist __data ) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// SysJsonReaderクラスからデータを復元
		/// </summary>
		public static SimJsonUserNameRegist DeserializeJsonReader( SysJsonReader __reader ) {
			SimJsonUserNameRegist __data = new SimJsonUserNameRegist();
			// The loop ends at the first ObjectEnd or Invalid token, so keys missing from the
			// input keep their defaults: zero for the ints and an empty string for msg.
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
				case "nextTutorialId":
					__data.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				default :
					// Keys not named above are handed, together with the reader, to
					// SysJsonUtil.CheckOptionParams under this class name.
					SysJsonUtil.CheckOptionParams("SimJsonUserNameRegist", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// SysJsonDataクラスにデータを格納
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonUserNameRegist __data ) {
			SysJsonData retJson = SysJsonData.CreateDictionary();
			retJson["res"] = (long)__data.res;
			retJson["msg"] = __data.msg;
			retJson["stat"] = (long)__data.stat;
			retJson["nextTutorialId"] = (long)__data.nextTutorialId;
			return retJson;
		}
	}
}

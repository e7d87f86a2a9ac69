/*
 * Holds a res, msg and stat reply and converts it to and from JSON, using the same token loop and
 * key names as the other three-field results.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimJsonUserDebugLog
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonUserDebugLogSerializer {
		/// <summary>
		/// Builds the dictionary node first, then turns it into a string.
		/// </summary>
		public static string Serialize(SimJsonUserDebugLog __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Parses from the reader's current position to the first ObjectEnd or Unknown token.
		/// Missing keys keep their defaults, and unknown ones are passed on with the name
		/// SimJsonUserDebugLog.
		/// </summary>
		public static SimJsonUserDebugLog DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonUserDebugLog __data = new SimJsonUserDebugLog();
			while ( true ) {
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if (__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				else if (__token.type == SysJsonToken.Type.Unknown) {
					break;
				}
				switch (__token.GetString()) {
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonUserDebugLog", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static SysJsonData SerializeJsonData(SimJsonUserDebugLog __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			return __node;
		}
	}
}

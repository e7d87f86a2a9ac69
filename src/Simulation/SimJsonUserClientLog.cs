/*
 * Three-field result record (res, msg, stat) and its JSON converter. The reader fills fields from
 * matching keys and ends at the object's closing brace.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimJsonUserClientLog
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonUserClientLogSerializer {
		public static string Serialize(SimJsonUserClientLog __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Brace-begin tokens are skipped, and absent keys leave res and stat at 0 and msg empty.
		/// Unmatched keys go to SysJsonUtil.CheckOptionParams under this type's name.
		/// </summary>
		public static SimJsonUserClientLog DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonUserClientLog __data = new SimJsonUserClientLog();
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
					SysJsonUtil.CheckOptionParams("SimJsonUserClientLog", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		/// <summary>
		/// Always writes all three keys, even when they hold default values.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonUserClientLog __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			return __node;
		}
	}
}

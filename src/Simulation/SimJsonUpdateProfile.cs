/*
 * Three-field result record (res, msg, stat) with its JSON converter. Deserializing fills the
 * three fields from matching keys and skips brace-begin tokens; serializing writes them back under
 * the same keys.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimJsonUpdateProfile
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonUpdateProfileSerializer {
		public static string Serialize(SimJsonUpdateProfile __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Stops at the first ObjectEnd or Unknown token. Fields whose keys never appear keep their
		/// defaults: 0 for res and stat and an empty msg.
		/// </summary>
		public static SimJsonUpdateProfile DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonUpdateProfile __data = new SimJsonUpdateProfile();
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
					SysJsonUtil.CheckOptionParams("SimJsonUpdateProfile", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static SysJsonData SerializeJsonData(SimJsonUpdateProfile __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			return __node;
		}
	}
}

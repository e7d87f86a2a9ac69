/*
 * Result record with res, msg, stat and limit, plus a converter that reads and writes those four
 * fields under keys of the same names.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimJsonUserAgeChangeExec
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int limit;
	}

	public class SimJsonUserAgeChangeExecSerializer {
		public static string Serialize(SimJsonUserAgeChangeExec __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Reads key tokens until ObjectEnd or Unknown. An absent key leaves its field at the
		/// default, so a reply without limit yields limit 0.
		/// </summary>
		public static SimJsonUserAgeChangeExec DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonUserAgeChangeExec __data = new SimJsonUserAgeChangeExec();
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
				case "limit":
					// limit arrives as a number token, is read as a long and is narrowed to int by
					// the cast.
					__data.limit = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonUserAgeChangeExec", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		/// <summary>
		/// Writes all four fields every time, including those still at their defaults.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonUserAgeChangeExec __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			__node["limit"] = (SysJsonData)__data.limit; 
			return __node;
		}
	}
}

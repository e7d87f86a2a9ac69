/*
 * Describes the reply to the restore call: result code, status, message, account and uuid.
 * SimSeqHttpRequestRestore parses server text into this type, and SimSeqDummyServerRestore returns
 * a default instance of it. Reading and writing use the same five keys.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonRestore
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		public string account = string.Empty;
		public string uuid = string.Empty;
	}

	public class SimJsonRestoreSerializer
	{
		public static string Serialize(SimJsonRestore __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonRestore DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonRestore __output = new SimJsonRestore();
			// The loop also ends on EOF. Truncated input therefore returns whatever fields were
			// read before it, with the rest at their defaults.
			while(true)
			{
				SysJsonToken __token = __reader.GetToken();
				if(__token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if(__token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if(__token.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				switch(__token.GetString())
				{
				case "res":
					{
						__output.res = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "msg":
					{
						__output.msg = (__reader.GetToken().GetString());
					}
					break;
				case "stat":
					{
						__output.stat = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "account":
					{
						__output.account = (__reader.GetToken().GetString());
					}
					break;
				case "uuid":
					{
						__output.uuid = (__reader.GetToken().GetString());
					}
					break;
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonRestore", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonRestore __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			// The int fields are widened to long for the dictionary, matching the GetLong the
			// reader uses to read them back.
			__output["res"] = (long)(__data.res);
			__output["msg"] = (__data.msg);
			__output["stat"] = (long)(__data.stat);
			__output["account"] = (__data.account);
			__output["uuid"] = (__data.uuid);
			return __output;
		}
	}
}

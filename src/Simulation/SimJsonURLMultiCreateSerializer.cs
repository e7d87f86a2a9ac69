/*
 * Converts SimJsonURLMultiCreate values to and from JSON. DeserializeJsonReader pulls tokens from
 * a SysJsonReader, reads each non-brace token as a key and the token after it as that key's value,
 * and stops at the object's closing brace. SerializeJsonData builds a dictionary node under the
 * same nine keys, and Serialize renders that node as text, so data written here reads back with
 * the same field names.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimJsonURLMultiCreateSerializer {
		public static string Serialize(SimJsonURLMultiCreate __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonURLMultiCreate DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonURLMultiCreate __data = new SimJsonURLMultiCreate();
			while ( true ) {
				SysJsonToken __token = __reader.GetToken();
				// The opening brace is skipped, so the reader may be positioned either before it
				// or just after it.
				if (__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if (__token.type == SysJsonToken.Type.ObjectEnd) {
					// ObjectEnd and Unknown both end the loop, and the object is returned with
					// whatever fields were read so far.
					break;
				}
				else if (__token.type == SysJsonToken.Type.Unknown) {
					break;
				}
				// Only key tokens reach this switch, and each case consumes exactly the next token
				// as that key's value.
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
				case "mid":
					__data.mid = __reader.GetToken().GetString();
					break;
				case "message":
					__data.message = __reader.GetToken().GetString();
					break;
				case "line":
					__data.line = __reader.GetToken().GetBool();
					break;
				case "line_url":
					__data.line_url = __reader.GetToken().GetString();
					break;
				case "requirement":
					__data.requirement = (int)__reader.GetToken().GetLong();
					break;
				case "comment":
					__data.comment = __reader.GetToken().GetString();
					break;
				default:
					// A key with no matching field goes to this check with the type name and the
					// reader, and no field is changed.
					SysJsonUtil.CheckOptionParams("SimJsonURLMultiCreate", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static SysJsonData SerializeJsonData(SimJsonURLMultiCreate __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)__data.res; 
			__node["msg"] = (SysJsonData)__data.msg; 
			__node["stat"] = (SysJsonData)__data.stat; 
			__node["mid"] = (SysJsonData)__data.mid; 
			__node["message"] = (SysJsonData)__data.message; 
			__node["line"] = (SysJsonData)__data.line; 
			__node["line_url"] = (SysJsonData)__data.line_url; 
			__node["requirement"] = (SysJsonData)__data.requirement; 
			__node["comment"] = (SysJsonData)__data.comment; 
			return __node;
		}
	}
}

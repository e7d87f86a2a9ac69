/*
 * Holds a response made of a result code, a message and a status, and converts it between this
 * type and DRAROTEC JSON data. DeserializeJsonReader consumes one object's tokens from a shared
 * SysJsonReader. SerializeJsonData builds the matching dictionary node, which Serialize turns into
 * text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonExploreStart {
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonExploreStartSerializer {
		public static string Serialize( SimJsonExploreStart __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonExploreStart DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonExploreStart();
			while(true) {
				// An object-begin token is skipped, while an object-end or error token ends
				// parsing. Any other token names a key, and the following token holds its value.
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "res":
					// Values come in as long and are narrowed by an explicit cast. A value above
					// int range wraps in an unchecked context; for example, 2147483648 becomes
					// -2147483648.
					ret.res = ((int) (__reader.GetToken().GetLong()));
					break;
				case "msg":
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = ((int) (__reader.GetToken().GetLong()));
					break;
				default:
					// Keys outside the three known ones go to CheckOptionParams, along with the
					// type name and the reader.
					SysJsonUtil.CheckOptionParams(@"SimJsonExploreStart", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonExploreStart __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["res"] = (SysJsonData)(((long) __data.res));
			ret["msg"] = (SysJsonData)(__data.msg);
			ret["stat"] = (SysJsonData)(((long) __data.stat));
			return ret;
		}
	}
}

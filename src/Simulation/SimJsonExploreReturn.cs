/*
 * Holds a response made of a result code, a message and a status, and converts it to and from the
 * DRAROTEC JSON types. DeserializeJsonReader fills a new object from a SysJsonReader.
 * SerializeJsonData builds a dictionary node with the same three keys, and Serialize renders that
 * node as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonExploreReturn {
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonExploreReturnSerializer {
		public static string Serialize( SimJsonExploreReturn __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		/// <summary>
		/// Reads tokens in a loop. An object-begin token is skipped, and an object-end or error
		/// token stops the loop. Any other token is a key, and the next GetToken call gives its
		/// value. Keys that never arrive keep their defaults: res 0, msg empty, stat 0.
		/// </summary>
		public static SimJsonExploreReturn DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonExploreReturn();
			while(true) {
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "res":
					// The value is read as a long and cast down to int. In an unchecked context
					// only the low 32 bits survive, so 4294967297 becomes 1.
					ret.res = ((int) (__reader.GetToken().GetLong()));
					break;
				case "msg":
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = ((int) (__reader.GetToken().GetLong()));
					break;
				default:
					SysJsonUtil.CheckOptionParams(@"SimJsonExploreReturn", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonExploreReturn __data )
		{
			var ret = SysJsonData.CreateDictionary();
			// The int fields are widened to long because the numeric value is built from a long.
			ret["res"] = (SysJsonData)(((long) __data.res));
			ret["msg"] = (SysJsonData)(__data.msg);
			ret["stat"] = (SysJsonData)(((long) __data.stat));
			return ret;
		}
	}
}

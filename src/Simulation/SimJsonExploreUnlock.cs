/*
 * Holds a response with res, msg and stat, and maps it to and from DRAROTEC JSON. Reading goes
 * through DeserializeJsonReader, which pulls key and value tokens in turn from one SysJsonReader.
 * Writing goes through SerializeJsonData, which builds a dictionary node, and Serialize turns that
 * node into a string.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonExploreUnlock {
		public int res;
		public string msg = string.Empty;
		public int stat;
	}

	public class SimJsonExploreUnlockSerializer {
		public static string Serialize( SimJsonExploreUnlock __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonExploreUnlock DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonExploreUnlock();
			while(true) {
				// Key tokens and value tokens alternate. Object-begin tokens are skipped, and an
				// object-end or error token returns whatever has been filled so far.
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "res":
					// A number is read as a long and cast to int. Only the low 32 bits are kept in
					// an unchecked context.
					ret.res = ((int) (__reader.GetToken().GetLong()));
					break;
				case "msg":
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = ((int) (__reader.GetToken().GetLong()));
					break;
				default:
					// Unknown keys are passed to CheckOptionParams, which also receives this
					// type's name.
					SysJsonUtil.CheckOptionParams(@"SimJsonExploreUnlock", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonExploreUnlock __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["res"] = (SysJsonData)(((long) __data.res));
			ret["msg"] = (SysJsonData)(__data.msg);
			ret["stat"] = (SysJsonData)(((long) __data.stat));
			return ret;
		}
	}
}

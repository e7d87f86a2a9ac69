/*
 * Holds a response with res, msg and stat plus a nextTutorialId number, and converts it to and
 * from DRAROTEC JSON. DeserializeJsonReader fills a new object from reader tokens, and
 * SerializeJsonData writes the four keys into a dictionary node. Serialize renders that node as
 * text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonFaceSet {
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int nextTutorialId;
	}

	public class SimJsonFaceSetSerializer {
		public static string Serialize( SimJsonFaceSet __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonFaceSet DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonFaceSet();
			while(true) {
				// Object-begin tokens are skipped. An object-end or error token returns the object
				// as filled so far, and nextTutorialId stays 0 when the key is absent.
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "res":
					ret.res = ((int) (__reader.GetToken().GetLong()));
					break;
				case "msg":
					ret.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					ret.stat = ((int) (__reader.GetToken().GetLong()));
					break;
				case "nextTutorialId":
					// The value is read as a long and cast to int. In an unchecked context a value
					// such as 4294967298 is cut to 2.
					ret.nextTutorialId = ((int) (__reader.GetToken().GetLong()));
					break;
				default:
					SysJsonUtil.CheckOptionParams(@"SimJsonFaceSet", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonFaceSet __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["res"] = (SysJsonData)(((long) __data.res));
			ret["msg"] = (SysJsonData)(__data.msg);
			ret["stat"] = (SysJsonData)(((long) __data.stat));
			// Like the other ints, nextTutorialId is widened to long before it is wrapped.
			ret["nextTutorialId"] = (SysJsonData)(((long) __data.nextTutorialId));
			return ret;
		}
	}
}

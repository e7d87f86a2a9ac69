/*
 * Represents one face entry with an integer id, a name and a new flag, and converts it to and from
 * DRAROTEC JSON. DeserializeJsonReader fills a new instance from reader tokens. SerializeJsonData
 * writes the same three keys into a dictionary node, which Serialize renders as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonFaceData {
		public int face_id;
		public string face_name = string.Empty;
		public bool is_new;
	}

	public class SimJsonFaceDataSerializer {
		public static string Serialize( SimJsonFaceData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		/// <summary>
		/// Reads until an object-end or error token, skipping object-begin tokens. Each other token
		/// is a key whose value is the next token. Missing keys leave face_id at 0, face_name empty
		/// and is_new false.
		/// </summary>
		public static SimJsonFaceData DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonFaceData();
			while(true) {
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "face_id":
					// The id arrives as a long and is cast to int.
					ret.face_id = ((int) (__reader.GetToken().GetLong()));
					break;
				case "face_name":
					ret.face_name = __reader.GetToken().GetString();
					break;
				case "is_new":
					// The flag is read with GetBool, unlike the numeric fields, which go through
					// GetLong.
					ret.is_new = __reader.GetToken().GetBool();
					break;
				default:
					SysJsonUtil.CheckOptionParams(@"SimJsonFaceData", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonFaceData __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["face_id"] = (SysJsonData)(((long) __data.face_id));
			ret["face_name"] = (SysJsonData)(__data.face_name);
			// The bool is converted to SysJsonData directly, with no widening.
			ret["is_new"] = (SysJsonData)(__data.is_new);
			return ret;
		}
	}
}

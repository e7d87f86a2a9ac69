/*
 * Holds a list response: res, msg and stat plus an array of SimJsonFaceData, converted to and from
 * DRAROTEC JSON. On reading, each array element is parsed by SimJsonFaceDataSerializer on the same
 * SysJsonReader. On writing, each element is first rendered to text by that serializer and then
 * added to the faces entry.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonFaceList {
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonFaceData[] faces = new SimJsonFaceData[0] {};
	}

	public class SimJsonFaceListSerializer {
		public static string Serialize( SimJsonFaceList __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonFaceList DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonFaceList();
			while(true) {
				// Loops over key tokens until an object-end or error token, skipping object-begin
				// tokens. The faces array defaults to empty when the key is absent.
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
				// Collects elements until an array-end or error token. If an error cuts the array
				// short, the elements parsed up to that point are still stored.
				case "faces":
				{
					var ret_arr_ = new List<SimJsonFaceData>();
					while(true) {
						SysJsonToken _token_ = __reader.GetToken();
						// The array's opening token is skipped so that it is not taken as an
						// element.
						if ( _token_.type == SysJsonToken.Type.ArrayBegin ) { continue; }
						else if ( _token_.type == SysJsonToken.Type.ArrayEnd || _token_.type == SysJsonToken.Type.Error ) { break; }
						// The element's opening token has already been consumed here. The nested
						// reader starts at the element's first key and ends at its object-end
						// token.
						ret_arr_.Add( SimJsonFaceDataSerializer.DeserializeJsonReader( __reader ) );
					}
					ret.faces = ret_arr_.ToArray();
				}
					break;
				default:
					SysJsonUtil.CheckOptionParams(@"SimJsonFaceList", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonFaceList __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["res"] = (SysJsonData)(((long) __data.res));
			ret["msg"] = (SysJsonData)(__data.msg);
			ret["stat"] = (SysJsonData)(((long) __data.stat));
			// An empty faces array leaves the loop body unrun, so nothing is added under faces.
			foreach( SimJsonFaceData _elm_ in __data.faces ) {
				// Each element goes through Serialize, so it is added as its rendered string
				// converted to SysJsonData.
				ret["faces"].Add( (SysJsonData)( SimJsonFaceDataSerializer.Serialize( _elm_ ) ) );
			}
			return ret;
		}
	}
}

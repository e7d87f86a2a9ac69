/*
 * Describes a reward entry with an icon id, a title, a detail text and an array of
 * SimJsonRewardData, and converts it to and from the DRAROTEC JSON types. The array is handed off
 * element by element to SimJsonRewardDataSerializer in both directions. Both directions therefore
 * depend on that serializer and on the same shared SysJsonReader position.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonExploreRewardData {
		public int iconId;
		public string title = string.Empty;
		public string detail = string.Empty;
		public SimJsonRewardData[] reward = new SimJsonRewardData[0] {};
	}

	public class SimJsonExploreRewardDataSerializer {
		public static string Serialize( SimJsonExploreRewardData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonExploreRewardData DeserializeJsonReader( SysJsonReader __reader )
		{
			var ret = new SimJsonExploreRewardData();
			while(true) {
				// An object-begin token is skipped. An end or error token finishes the object, and
				// a key missing from the input leaves its field at its initializer.
				SysJsonToken _tok = __reader.GetToken();
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				switch( _cmdStr ) {
				case "iconId":
					ret.iconId = ((int) (__reader.GetToken().GetLong()));
					break;
				case "title":
					ret.title = __reader.GetToken().GetString();
					break;
				case "detail":
					ret.detail = __reader.GetToken().GetString();
					break;
				// Collects elements until an array-end or error token. On an error the elements
				// read so far are still stored in reward.
				case "reward":
				{
					var ret_arr_ = new List<SimJsonRewardData>();
					while(true) {
						SysJsonToken _token_ = __reader.GetToken();
						// The opening token of the array is skipped and not treated as an element.
						if ( _token_.type == SysJsonToken.Type.ArrayBegin ) { continue; }
						else if ( _token_.type == SysJsonToken.Type.ArrayEnd || _token_.type == SysJsonToken.Type.Error ) { break; }
						// The loop has already taken this element's first token. The nested reader
						// then continues from the element's first key, and it would skip an
						// object-begin token anyway.
						ret_arr_.Add( SimJsonRewardDataSerializer.DeserializeJsonReader( __reader ) );
					}
					ret.reward = ret_arr_.ToArray();
				}
					break;
				default:
					SysJsonUtil.CheckOptionParams(@"SimJsonExploreRewardData", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonExploreRewardData __data )
		{
			var ret = SysJsonData.CreateDictionary();
			ret["iconId"] = (SysJsonData)(((long) __data.iconId));
			ret["title"] = (SysJsonData)(__data.title);
			ret["detail"] = (SysJsonData)(__data.detail);
			// With an empty reward array the loop body never runs, so nothing is added under the
			// reward key.
			foreach( SimJsonRewardData _elm_ in __data.reward ) {
				ret["reward"].Add( ( SimJsonRewardDataSerializer.SerializeJsonData( _elm_ ) ) );
			}
			return ret;
		}
	}
}

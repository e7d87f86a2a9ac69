/*
 * Defines the explore result record and its JSON converter. DeserializeJsonReader reads keys until
 * ObjectEnd or an Error token and hands monsters, reward and breedReward to their own serializers
 * on the same reader. SerializeJsonData widens each int to long and casts every value to
 * SysJsonData. Nested records are stored from the text that their serializers' Serialize returns.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonExploreResultData {
		public int exploreId;
		public string title = string.Empty;
		public int numClear;
		public int result;
		public SimJsonExploreMonsterData[] monsters = new SimJsonExploreMonsterData[0] {};
		public SimJsonExploreRewardData reward = new SimJsonExploreRewardData();
		public int exp;
		public SimJsonMultiRewardData[] breedReward = new SimJsonMultiRewardData[0] {};
	}

	public class SimJsonExploreResultDataSerializer {
		public static string Serialize( SimJsonExploreResultData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		private static Dictionary<string, int> s_cmd_table;
		public static SimJsonExploreResultData DeserializeJsonReader( SysJsonReader __reader )
		{
			// Keys missing from the input keep the defaults: zero numbers, an empty title, empty
			// arrays and a default reward.
			var ret = new SimJsonExploreResultData();
			while(true) {
				SysJsonToken _tok = __reader.GetToken();
				// Reading stops on ObjectEnd or an Error token. Any other token, a Null token
				// included, is read as a key string.
				if ( _tok.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				else if ( _tok.type == SysJsonToken.Type.ObjectEnd || _tok.type == SysJsonToken.Type.Error ) { break; }
				string _cmdStr = _tok.GetString();
				// Each matched key consumes one value token, so keys may appear in any order.
				switch( _cmdStr ) {
				case "exploreId":
					ret.exploreId = ((int) (__reader.GetToken().GetLong()));
					break;
				case "title":
					ret.title = __reader.GetToken().GetString();
					break;
				case "numClear":
					ret.numClear = ((int) (__reader.GetToken().GetLong()));
					break;
				case "result":
					ret.result = ((int) (__reader.GetToken().GetLong()));
					break;
				case "monsters":
				{
					// Collects monsters until ArrayEnd or Error. Each element's first token has
					// already been read when the nested reader takes over.
					var ret_arr_ = new List<SimJsonExploreMonsterData>();
					while(true) {
						SysJsonToken _token_ = __reader.GetToken();
						if ( _token_.type == SysJsonToken.Type.ArrayBegin ) { continue; }
						else if ( _token_.type == SysJsonToken.Type.ArrayEnd || _token_.type == SysJsonToken.Type.Error ) { break; }
						ret_arr_.Add( SimJsonExploreMonsterDataSerializer.DeserializeJsonReader( __reader ) );
					}
					ret.monsters = ret_arr_.ToArray();
				}
					break;
				case "reward":
					// reward is a single object, not an array, so the nested reader takes the next
					// tokens directly.
					ret.reward = SimJsonExploreRewardDataSerializer.DeserializeJsonReader( __reader );
					break;
				case "exp":
					ret.exp = ((int) (__reader.GetToken().GetLong()));
					break;
				case "breedReward":
				{
					// Breed rewards use the same loop as monsters, with each element read by
					// SimJsonMultiRewardDataSerializer.
					var ret_arr_ = new List<SimJsonMultiRewardData>();
					while(true) {
						SysJsonToken _token_ = __reader.GetToken();
						if ( _token_.type == SysJsonToken.Type.ArrayBegin ) { continue; }
						else if ( _token_.type == SysJsonToken.Type.ArrayEnd || _token_.type == SysJsonToken.Type.Error ) { break; }
						ret_arr_.Add( SimJsonMultiRewardDataSerializer.DeserializeJsonReader( __reader ) );
					}
					ret.breedReward = ret_arr_.ToArray();
				}
					break;
				default:
					// Unmatched keys go to CheckOptionParams with this type's name and the reader.
					SysJsonUtil.CheckOptionParams(@"SimJsonExploreResultData", _cmdStr, __reader);
					break;
				}
			}
			return ret;
		}

		public static SysJsonData SerializeJsonData( SimJsonExploreResultData __data )
		{
			var ret = SysJsonData.CreateDictionary();
			// Each int is widened to long before the SysJsonData cast.
			ret["exploreId"] = (SysJsonData)(((long) __data.exploreId));
			ret["title"] = (SysJsonData)(__data.title);
			ret["numClear"] = (SysJsonData)(((long) __data.numClear));
			ret["result"] = (SysJsonData)(((long) __data.result));
			foreach( SimJsonExploreMonsterData _elm_ in __data.monsters ) {
				// Each monster is appended as the string its serializer returns, cast to
				// SysJsonData. The reward and breedReward entries below are stored the same way.
				ret["monsters"].Add( (SysJsonData)( SimJsonExploreMonsterDataSerializer.Serialize( _elm_ ) ) );
			}
			ret["reward"] = (SysJsonData)( SimJsonExploreRewardDataSerializer.Serialize( __data.reward ) );
			ret["exp"] = (SysJsonData)(((long) __data.exp));
			foreach( SimJsonMultiRewardData _elm_ in __data.breedReward ) {
				ret["breedReward"].Add( (SysJsonData)( SimJsonMultiRewardDataSerializer.Serialize( _elm_ ) ) );
			}
			return ret;
		}
	}
}

/*
 * Converts the alchemy-trade response between a SimJsonAlchemyTrade object and JSON in both
 * directions. DeserializeJsonReader pulls tokens from a SysJsonReader and matches each key string
 * to a field. It reads the token after the key as that field's value, and hands each element of
 * the reward and multiReward arrays to the element serializers' own DeserializeJsonReader on the
 * same reader. SerializeJsonData builds a SysJsonData dictionary with the same keys, and Serialize
 * turns that dictionary into text. Keys missing from the input leave the field initializers'
 * defaults in place.
 */
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>古代魔法の交換 レスポンスデータ Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonAlchemyTradeSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonAlchemyTradeSerializer
	{
		public static string Serialize(SimJsonAlchemyTrade __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonAlchemyTrade DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonAlchemyTrade();
			// The leading ObjectBegin is skipped. An ObjectEnd or Empty token ends the loop, so
			// input that runs out early returns the fields read so far with defaults for the rest.
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				// Any other token is treated as a key. If a key appears twice, the later value
				// overwrites the earlier one.
				switch (token.GetString()) {
				// Numbers are read as long and narrowed to int; for example "res": 9 gives res =
				// 9.
				case "res": data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": data.msg = __reader.GetToken().GetString(); break;
				case "stat": data.stat = (int)__reader.GetToken().GetLong(); break;
				case "itemName": data.itemName = __reader.GetToken().GetString(); break;
				case "reward":
					{
						var a_reward = new List<SimJsonRewardData>();
						while (true) {
							// This token is consumed before the element reader runs. That reader's
							// loop only skips an ObjectBegin, so it parses the element either way,
							// and its ObjectEnd returns control here for the next element or the
							// ArrayEnd.
							var _token = __reader.GetToken();
							if (_token.type == SysJsonToken.Type.ArrayBegin) continue;
							if (_token.type == SysJsonToken.Type.ArrayEnd) break;
							if (_token.type == SysJsonToken.Type.Empty) break;
							a_reward.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						// A fresh list is built each time the key appears, so a second "reward"
						// array replaces the first instead of adding to it.
						data.reward = a_reward.ToArray();
					}
					break;
				case "multiReward":
					{
						var a_multiReward = new List<SimJsonMultiRewardData>();
						while (true) {
							var _token = __reader.GetToken();
							if (_token.type == SysJsonToken.Type.ArrayBegin) continue;
							if (_token.type == SysJsonToken.Type.ArrayEnd) break;
							if (_token.type == SysJsonToken.Type.Empty) break;
							a_multiReward.Add(SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						data.multiReward = a_multiReward.ToArray();
					}
					break;
				case "presentBox": data.presentBox = (int)__reader.GetToken().GetLong(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonAlchemyTrade" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonAlchemyTrade __data)
		{
			var j = SysJsonData.CreateDictionary();
			j["res"] = __data.res;
			j["msg"] = __data.msg;
			j["stat"] = __data.stat;
			j["itemName"] = __data.itemName;
			// Elements are added one at a time under the key. With an empty array the loop body
			// never runs, so nothing is added for reward here. A null array would throw in
			// foreach.
			foreach (var v_reward in __data.reward) {
				j["reward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(v_reward));
			}
			foreach (var v_multiReward in __data.multiReward) {
				j["multiReward"].Add(SimJsonMultiRewardDataSerializer.SerializeJsonData(v_multiReward));
			}
			j["presentBox"] = __data.presentBox;
			return j;
		}
	}
	
	
}

/*
 * Reads and writes a rookie login bonus as JSON. Reward entries are passed to
 * SimJsonLoginBonusRewardDataSerializer. DeserializeJsonReader takes keys from a shared token
 * reader in any order, gathers rewards into a list and stores them as a new array.
 * SerializeJsonData writes the scalar keys directly and appends rewards one at a time.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonRookieLoginBonusDataSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonRookieLoginBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonRookieLoginBonusData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonRookieLoginBonusData __data = new SimJsonRookieLoginBonusData();
			
			// Leading ObjectBegin tokens are skipped, and ObjectEnd or None ends the object.
			// Fields whose keys are missing stay at 0, or stay an empty array for rewards.
			for (; ; )
			{
				var token = __reader.GetToken();
				
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				
				if (token.type == DRAROTEC.SysJsonToken.Type.None)
				{
					break;
				}
				
				switch (token.GetString())
				{
					case "days":
					{
						// In an unchecked context the int cast keeps the low 32 bits, so a value
						// above int.MaxValue comes out wrapped.
						__data.days = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "remain":
					{
						__data.remain = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "rewards":
					{
						// A repeated rewards key replaces the earlier list.
						var _array_ = new List<SimJsonLoginBonusRewardData>();
						
						for (; ; )
						{
							var arrayToken = __reader.GetToken();
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
							{
								break;
							}
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.None)
							{
								break;
							}
							
							// The token that began this element has been consumed already, and the
							// nested reader picks up from there until the element's ObjectEnd.
							_array_.Add(SimJsonLoginBonusRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						
						__data.rewards = _array_.ToArray();
						break;
					}
					
					case "banner":
					{
						__data.banner = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "bg":
					{
						__data.bg = (int)__reader.GetToken().GetLong();
						break;
					}
					
					default:
					{
						// Keys not listed above go to CheckOptionParams with the class name and
						// the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRookieLoginBonusData", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRookieLoginBonusData __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["days"] = __data.days;
			__json_data["remain"] = __data.remain;
			
			foreach (var _value_ in __data.rewards)
			{
				// Each reward is appended as the string from Serialize, not as a nested
				// SysJsonData. With zero rewards nothing is added under the key.
				__json_data["rewards"].Add(SimJsonLoginBonusRewardDataSerializer.Serialize(_value_));
			}
			
			__json_data["banner"] = __data.banner;
			__json_data["bg"] = __data.bg;
			
			return __json_data;
		}
	}
}

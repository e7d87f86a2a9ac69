/*
 * Reads and writes rod info entries as JSON and passes nested attack entries to
 * SimJsonRodAttackDataSerializer. DeserializeJsonReader takes the keys it knows from a shared
 * token reader in any order. Each array is gathered into a list and then stored as a new array.
 * SerializeJsonData writes the same keys. Number arrays and string arrays are written one value at
 * a time, and attack entries are written as nested dictionaries.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonRodInfoDataSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonRodInfoData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonRodInfoData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonRodInfoData __data = new SimJsonRodInfoData();
			
			// Leading ObjectBegin tokens are skipped, and the loop ends at ObjectEnd or when the
			// reader returns None. Any field whose key never appears keeps its default: 0, an
			// empty string, or an empty array.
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
				
				// The token used here is the key. Each case then reads its own value, so every
				// branch must consume exactly that value, or the next pass would treat a value as
				// a key.
				switch (token.GetString())
				{
					case "category":
					{
						__data.category = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "iconId":
					{
						__data.iconId = (int)__reader.GetToken().GetLong();
						break;
					}
					
					// The whole array replaces whatever was stored before, so if the key appears
					// twice, only the second array is kept.
					case "attackData":
					{
						var _array_ = new List<SimJsonRodAttackData>();
						
						// ArrayBegin is skipped and ArrayEnd or None stops the loop. An empty
						// array gives a zero-length result.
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
							
							// The token that began this element has already been read by the array
							// loop, so the nested reader starts after it. The nested reader
							// returns once it reaches the element's ObjectEnd.
							_array_.Add(SimJsonRodAttackDataSerializer.DeserializeJsonReader(__reader));
						}
						
						__data.attackData = _array_.ToArray();
						break;
					}
					
					case "stat":
					{
						var _array_ = new List<int>();
						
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
							
							// For number lists the element value is the array token itself, so no
							// further read is needed. For example, [3,5] gives stat = {3, 5}.
							_array_.Add((int)arrayToken.GetLong());
						}
						
						__data.stat = _array_.ToArray();
						break;
					}
					
					case "aura":
					{
						var _array_ = new List<int>();
						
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
							
							_array_.Add((int)arrayToken.GetLong());
						}
						
						__data.aura = _array_.ToArray();
						break;
					}
					
					case "effectName":
					{
						__data.effectName = __reader.GetToken().GetString();
						break;
					}
					
					case "effectMessage":
					{
						__data.effectMessage = __reader.GetToken().GetString();
						break;
					}
					
					// Each string element is taken straight from the array token, the same way as
					// the number lists.
					case "spellMessage":
					{
						var _array_ = new List<string>();
						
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
							
							_array_.Add(arrayToken.GetString());
						}
						
						__data.spellMessage = _array_.ToArray();
						break;
					}
					
					case "limitNum":
					{
						__data.limitNum = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "awakeNum":
					{
						__data.awakeNum = (int)__reader.GetToken().GetLong();
						break;
					}
					
					default:
					{
						// Any other key goes to CheckOptionParams with the class name and the
						// reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRodInfoData", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		/// <summary>
		/// Keys are written in a fixed order that differs from the order of the deserializer's
		/// cases. Input order does not matter when reading.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRodInfoData __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["category"] = __data.category;
			__json_data["iconId"] = __data.iconId;
			
			// Each attack entry goes in as a SysJsonData dictionary. An empty array adds nothing
			// under its key.
			foreach (var _value_ in __data.attackData)
			{
				// Each element is added as a nested data object.
				__json_data["attackData"].Add(SimJsonRodAttackDataSerializer.SerializeJsonData(_value_));
			}
			
			// The int values are appended one by one. Zero-length stat, aura and spellMessage
			// arrays leave their loops without adding anything.
			foreach (var _value_ in __data.stat)
			{
				__json_data["stat"].Add(_value_);
			}
			
			foreach (var _value_ in __data.aura)
			{
				__json_data["aura"].Add(_value_);
			}
			
			__json_data["effectName"] = __data.effectName;
			__json_data["effectMessage"] = __data.effectMessage;
			
			foreach (var _value_ in __data.spellMessage)
			{
				__json_data["spellMessage"].Add(_value_);
			}
			
			__json_data["limitNum"] = __data.limitNum;
			__json_data["awakeNum"] = __data.awakeNum;
			
			return __json_data;
		}
	}
}

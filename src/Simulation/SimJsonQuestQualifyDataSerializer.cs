/*
 * Converts SimJsonQuestQualifyData between token streams and SysJsonData. DeserializeJsonReader
 * walks the object's keys. Each of the nine array keys runs an inner loop that collects numbers
 * into a List<int> and then replaces the field with that list's array, while the bool and message
 * keys read a single value token. SerializeJsonData writes the arrays element by element and the
 * scalars directly, and Serialize turns that dictionary into a string.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視

namespace Simulation {
	public class SimJsonQuestQualifyDataSerializer {
		public static string Serialize(SimJsonQuestQualifyData __data)
		{
			return SerializeJsonData (__data).ToString (true, true);
		}
		static Dictionary<string,int> keyIndices;
		/// <summary>
		/// Fields whose keys are absent keep their defaults: empty arrays, false and "". A key
		/// given twice keeps the value read last, since each case assigns a fresh result.
		/// </summary>
		public static SimJsonQuestQualifyData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonQuestQualifyData data__ = new SimJsonQuestQualifyData();
			while (true) {
				var __nextToken = __reader.GetToken();

				// ObjectBegin is skipped rather than required. Both ObjectEnd and End end the loop
				// and return what has been filled so far.
				if(__nextToken.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}

				if (__nextToken.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}

				if (__nextToken.type == SysJsonToken.Type.End) {
					break;
				}

				// Every token that reaches the switch is treated as a key name, and the matching
				// case reads its value.
				switch(__nextToken.GetString())
				{
				case "weapon":
					{
						// Static Array.
						var result = new List<int>();
						// For "weapon":[3,7] the loop sees ArrayBegin (skipped), then 3 and 7
						// (added), then ArrayEnd (stop), leaving weapon as {3, 7}. "weapon":[]
						// gives an empty array, not null.
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							// Each element goes through GetLong and an int cast. Outside int
							// range, the default unchecked cast keeps the low 32 bits.
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						// The field is replaced only after the inner loop stops, so a read that
						// ends on End still stores the elements gathered up to then.
						data__.weapon = result.ToArray();
					}
					break;
				case "multi":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						// multi, and each array key after it, runs the same loop as weapon and
						// differs only in the field it assigns.
						data__.multi = result.ToArray();
					}
					break;
				case "rarity":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.rarity = result.ToArray();
					}
					break;
				case "total":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.total = result.ToArray();
					}
					break;
				case "playerLevel":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.playerLevel = result.ToArray();
					}
					break;
				case "rui_class":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.rui_class = result.ToArray();
					}
					break;
				case "ka_family":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.ka_family = result.ToArray();
					}
					break;
				case "degree":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.degree = result.ToArray();
					}
					break;
				case "gearCategory":
					{
						// Static Array.
						var result = new List<int>();
						while (true) {
							var arrayElement = __reader.GetToken();
							if (arrayElement.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (arrayElement.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (arrayElement.type == SysJsonToken.Type.End) {
								break;
							}
							result.Add(((int)(arrayElement.GetLong()))); 
						}
						data__.gearCategory = result.ToArray();
					}
					break;
				case "weaponDiff":
					{
						var __result = __reader.GetToken();
						// Bool keys read exactly one token through GetBool and get no array
						// handling, unlike the keys above.
						data__.weaponDiff = (__result.GetBool());
					}
					break;
				case "subHunter":
					{
						var __result = __reader.GetToken();
						data__.subHunter = (__result.GetBool());
					}
					break;
				case "guild_only":
					{
						var __result = __reader.GetToken();
						data__.guild_only = (__result.GetBool());
					}
					break;
				case "message":
					{
						var __result = __reader.GetToken();
						// message is the only string field here; one token is read and its
						// GetString value stored as is.
						data__.message = (__result.GetString());
					}
					break;
				default:
					// Unknown keys go to SysJsonUtil.CheckOptionParams with this type's name, the
					// key and the reader, which at that point sits just after the key.
					SysJsonUtil.CheckOptionParams("SimJsonQuestQualifyData", __nextToken.GetString(), __reader);
					break;
				}
			}
			return data__;
		}

		public static SysJsonData SerializeJsonData(SimJsonQuestQualifyData __data)
		{
			SysJsonData json__ = SysJsonData.CreateDictionary();
			// Arrays are written by calling Add on json__["weapon"] once per element, widening
			// each int to long. An empty array makes no Add call at all for its key.
			foreach (var __value in __data.weapon) { json__ ["weapon"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.multi) { json__ ["multi"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.rarity) { json__ ["rarity"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.total) { json__ ["total"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.playerLevel) { json__ ["playerLevel"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.rui_class) { json__ ["rui_class"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.ka_family) { json__ ["ka_family"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.degree) { json__ ["degree"].Add((SysJsonData)((long)(__value))); }
			foreach (var __value in __data.gearCategory) { json__ ["gearCategory"].Add((SysJsonData)((long)(__value))); }
			// The three bools and the message are assigned directly, so these four keys are set
			// whatever their values.
			json__ ["weaponDiff"] = (SysJsonData)(__data.weaponDiff);
			json__ ["subHunter"] = (SysJsonData)(__data.subHunter);
			json__ ["guild_only"] = (SysJsonData)(__data.guild_only);
			json__ ["message"] = (SysJsonData)(__data.message);
			return json__;
		}

	}

} // end namespace Simulation

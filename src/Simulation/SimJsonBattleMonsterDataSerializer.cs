/*
 * Converts SimJsonBattleMonsterData to and from JSON through the SysJson types.
 * DeserializeJsonReader pulls tokens from one shared SysJsonReader and matches each key against a
 * fixed list. Nested objects and arrays of objects go to the matching element serializer, which
 * keeps reading from the same reader position. SerializeJsonData goes the other way: it builds a
 * SysJsonData dictionary field by field and appends array elements one at a time, and Serialize
 * renders that dictionary to text. Both directions use the same key strings, so a key renamed in
 * one method must be renamed in the other or the value is lost on a round trip.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// Holds no state, and all three methods are static, so callers need no instance or setup.
	/// </summary>
	public class SimJsonBattleMonsterDataSerializer {
		/// <summary>
		/// Returns the text form of the dictionary that SerializeJsonData builds; the two boolean
		/// arguments go straight to SysJsonData.ToString.
		/// </summary>
		public static string Serialize(SimJsonBattleMonsterData __data)
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		/// <summary>
		/// Starts from a new object whose fields keep their declared defaults, so a missing key
		/// leaves zero for numbers, empty strings, empty arrays, a fresh option object and -1 for
		/// gvgPosition. The loop ends on ObjectEnd or EOF, and on EOF the partly filled object is
		/// still returned. A key seen twice is assigned twice, so the later value wins; arrays are
		/// rebuilt, not appended to.
		/// </summary>
		public static SimJsonBattleMonsterData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBattleMonsterData __newObject = new SimJsonBattleMonsterData();
			while (true)
			{
				// Each pass reads one token, expected to be a key, and the matching case reads its
				// value. Every case must consume exactly its own value, or the next key read falls
				// out of step.
				var t = __reader.GetToken();
				// The opening brace is skipped here, so this method works whether or not the
				// caller has already consumed it.
				if (t.type == SysJsonToken.Type.ObjectBegin)
					continue;
				if (t.type == SysJsonToken.Type.ObjectEnd)
					break;
				if (t.type == SysJsonToken.Type.EOF)
					break;
				switch (t.GetString())
				{
				// Unless the build turns on overflow checking, the explicit long-to-int cast keeps
				// only the low 32 bits, so 4294967297 becomes 1. Only hp keeps the full long.
				case "monsterId": __newObject.monsterId = (int)__reader.GetToken().GetLong();  break;
				case "level": __newObject.level = (int)__reader.GetToken().GetLong();  break;
				case "hp": __newObject.hp = __reader.GetToken().GetLong();  break;
				case "power": __newObject.power = (int)__reader.GetToken().GetLong();  break;
				case "defence": __newObject.defence = (int)__reader.GetToken().GetLong();  break;
				// Array cases read tokens until ArrayEnd or EOF and skip ArrayBegin. Any other
				// token is taken as the start of one element and discarded, and the element
				// serializer then reads that element's keys. For [] the tokens are ArrayBegin then
				// ArrayEnd, so the field becomes an empty array.
				case "parts":
					{
						var __newList = new List<SimJsonBattleMonsterPartsData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonBattleMonsterPartsDataSerializer.DeserializeJsonReader(__reader));
						}
						// The field is replaced by a new array built from the list, so the
						// previous array is dropped even when the input array is empty.
						__newObject.parts = __newList.ToArray();
					}
					break;
				case "defencePoison": __newObject.defencePoison = (int)__reader.GetToken().GetLong();  break;
				case "defenceDarkness": __newObject.defenceDarkness = (int)__reader.GetToken().GetLong();  break;
				case "defenceProvoke": __newObject.defenceProvoke = (int)__reader.GetToken().GetLong();  break;
				case "defenceWeak": __newObject.defenceWeak = (int)__reader.GetToken().GetLong();  break;
				case "defenceSilence": __newObject.defenceSilence = (int)__reader.GetToken().GetLong();  break;
				case "defenceKnockout": __newObject.defenceKnockout = (int)__reader.GetToken().GetLong();  break;
				case "defenceAgony": __newObject.defenceAgony = (int)__reader.GetToken().GetLong();  break;
				case "defenceSleep": __newObject.defenceSleep = (int)__reader.GetToken().GetLong();  break;
				case "defenceFrame": __newObject.defenceFrame = (int)__reader.GetToken().GetLong();  break;
				case "defenceFreeze": __newObject.defenceFreeze = (int)__reader.GetToken().GetLong();  break;
				case "defenceSpell": __newObject.defenceSpell = (int)__reader.GetToken().GetLong();  break;
				case "defenceShock": __newObject.defenceShock = (int)__reader.GetToken().GetLong();  break;
				case "defenceBurn": __newObject.defenceBurn = (int)__reader.GetToken().GetLong();  break;
				case "defenceFrostbite": __newObject.defenceFrostbite = (int)__reader.GetToken().GetLong();  break;
				case "defenceTangle": __newObject.defenceTangle = (int)__reader.GetToken().GetLong();  break;
				case "defenceAbsorb": __newObject.defenceAbsorb = (int)__reader.GetToken().GetLong();  break;
				case "defenceSick": __newObject.defenceSick = (int)__reader.GetToken().GetLong();  break;
				case "defenceFever": __newObject.defenceFever = (int)__reader.GetToken().GetLong();  break;
				case "defenceGlare": __newObject.defenceGlare = (int)__reader.GetToken().GetLong();  break;
				case "defenceBleed": __newObject.defenceBleed = (int)__reader.GetToken().GetLong();  break;
				case "defenceCurse": __newObject.defenceCurse = (int)__reader.GetToken().GetLong();  break;
				case "flinches": __newObject.flinches = (int)__reader.GetToken().GetLong();  break;
				case "angry": __newObject.angry = (int)__reader.GetToken().GetLong();  break;
				case "attackAngry": __newObject.attackAngry = (int)__reader.GetToken().GetLong();  break;
				case "defenceAngry": __newObject.defenceAngry = (int)__reader.GetToken().GetLong();  break;
				case "critical": __newObject.critical = (int)__reader.GetToken().GetLong();  break;
				case "lengthText": __newObject.lengthText = __reader.GetToken().GetString();  break;
				case "weightText": __newObject.weightText = __reader.GetToken().GetString();  break;
				case "dropItems":
					{
						var __newList = new List<SimJsonDropItemData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonDropItemDataSerializer.DeserializeJsonReader(__reader));
						}
						__newObject.dropItems = __newList.ToArray();
					}
					break;
				case "actionParams":
					{
						var __newList = new List<SimJsonMonsterActionParamData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonMonsterActionParamDataSerializer.DeserializeJsonReader(__reader));
						}
						__newObject.actionParams = __newList.ToArray();
					}
					break;
				case "actionOrders":
					{
						var __newList = new List<SimJsonMonsterActionOrderData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonMonsterActionOrderDataSerializer.DeserializeJsonReader(__reader));
						}
						__newObject.actionOrders = __newList.ToArray();
					}
					break;
				case "actionJudges":
					{
						var __newList = new List<SimJsonMonsterActionJudgeData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonMonsterActionJudgeDataSerializer.DeserializeJsonReader(__reader));
						}
						__newObject.actionJudges = __newList.ToArray();
					}
					break;
				case "startActions":
					{
						var __newList = new List<SimJsonMonsterStartActionData>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add(SimJsonMonsterStartActionDataSerializer.DeserializeJsonReader(__reader));
						}
						__newObject.startActions = __newList.ToArray();
					}
					break;
				// Unlike the array cases, no token is read before this call, so the option
				// object's opening brace is still pending when the nested serializer starts.
				case "option": __newObject.option = SimJsonMonsterOptionDataSerializer.DeserializeJsonReader(__reader);  break;
				case "aiBlockId": __newObject.aiBlockId = (int)__reader.GetToken().GetLong();  break;
				// The value is read as a double and narrowed to float, so digits beyond float
				// precision are lost; 0.1 comes back as about 0.100000001.
				case "stayTime": __newObject.stayTime = (float)__reader.GetToken().GetDouble();  break;
				// Here each element token is itself the value, so it is cast to int directly
				// instead of being passed to another serializer. The same 32-bit truncation
				// applies to each id.
				case "monsterPassiveIds":
					{
						var __newList = new List<int>();
						while (true)
						{
							var elementToken = __reader.GetToken();
							if (elementToken.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (elementToken.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (elementToken.type == SysJsonToken.Type.EOF)
								break;
							__newList.Add((int)elementToken.GetLong());
						}
						__newObject.monsterPassiveIds = __newList.ToArray();
					}
					break;
				case "gvgGuildName": __newObject.gvgGuildName = __reader.GetToken().GetString();  break;
				case "gvgHunterName": __newObject.gvgHunterName = __reader.GetToken().GetString();  break;
				case "gvgPosition": __newObject.gvgPosition = (int)__reader.GetToken().GetLong();  break;
				case "gvgMonsterNickName": __newObject.gvgMonsterNickName = __reader.GetToken().GetString();  break;
				// Any key not listed above goes to SysJsonUtil.CheckOptionParams together with the
				// type name and the reader. That call decides what happens to the key's value in
				// the stream, and the loop then reads the next token.
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBattleMonsterData" , t.GetString(), __reader);
					break;
				}
			}
			return __newObject;
		}
		/// <summary>
		/// A null __data, or an array field a caller set to null, throws NullReferenceException,
		/// because the arrays are walked with foreach and no null check. Every array field starts
		/// out empty, so this only happens after an explicit null assignment.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonBattleMonsterData __data)
		{
			var __jsonData = SysJsonData.CreateDictionary();
			__jsonData["monsterId"] = __data.monsterId;
			__jsonData["level"] = __data.level;
			__jsonData["hp"] = __data.hp;
			__jsonData["power"] = __data.power;
			__jsonData["defence"] = __data.defence;
			// Each element is turned into text by its own serializer and converted to SysJsonData
			// through the cast before it is appended. When the array is empty the loop body never
			// runs, so the "parts" key is never indexed here.
			foreach (var __value1 in __data.parts) {
				__jsonData["parts"].Add((DRAROTEC.SysJsonData)SimJsonBattleMonsterPartsDataSerializer.Serialize(__value1));
			}
			__jsonData["defencePoison"] = __data.defencePoison;
			__jsonData["defenceDarkness"] = __data.defenceDarkness;
			__jsonData["defenceProvoke"] = __data.defenceProvoke;
			__jsonData["defenceWeak"] = __data.defenceWeak;
			__jsonData["defenceSilence"] = __data.defenceSilence;
			__jsonData["defenceKnockout"] = __data.defenceKnockout;
			__jsonData["defenceAgony"] = __data.defenceAgony;
			__jsonData["defenceSleep"] = __data.defenceSleep;
			__jsonData["defenceFrame"] = __data.defenceFrame;
			__jsonData["defenceFreeze"] = __data.defenceFreeze;
			__jsonData["defenceSpell"] = __data.defenceSpell;
			__jsonData["defenceShock"] = __data.defenceShock;
			__jsonData["defenceBurn"] = __data.defenceBurn;
			__jsonData["defenceFrostbite"] = __data.defenceFrostbite;
			__jsonData["defenceTangle"] = __data.defenceTangle;
			__jsonData["defenceAbsorb"] = __data.defenceAbsorb;
			__jsonData["defenceSick"] = __data.defenceSick;
			__jsonData["defenceFever"] = __data.defenceFever;
			__jsonData["defenceGlare"] = __data.defenceGlare;
			__jsonData["defenceBleed"] = __data.defenceBleed;
			__jsonData["defenceCurse"] = __data.defenceCurse;
			__jsonData["flinches"] = __data.flinches;
			__jsonData["angry"] = __data.angry;
			__jsonData["attackAngry"] = __data.attackAngry;
			__jsonData["defenceAngry"] = __data.defenceAngry;
			__jsonData["critical"] = __data.critical;
			__jsonData["lengthText"] = __data.lengthText;
			__jsonData["weightText"] = __data.weightText;
			foreach (var __value1 in __data.dropItems) {
				__jsonData["dropItems"].Add((DRAROTEC.SysJsonData)SimJsonDropItemDataSerializer.Serialize(__value1));
			}
			foreach (var __value1 in __data.actionParams) {
				__jsonData["actionParams"].Add((DRAROTEC.SysJsonData)SimJsonMonsterActionParamDataSerializer.Serialize(__value1));
			}
			foreach (var __value1 in __data.actionOrders) {
				__jsonData["actionOrders"].Add((DRAROTEC.SysJsonData)SimJsonMonsterActionOrderDataSerializer.Serialize(__value1));
			}
			foreach (var __value1 in __data.actionJudges) {
				__jsonData["actionJudges"].Add((DRAROTEC.SysJsonData)SimJsonMonsterActionJudgeDataSerializer.Serialize(__value1));
			}
			foreach (var __value1 in __data.startActions) {
				__jsonData["startActions"].Add((DRAROTEC.SysJsonData)SimJsonMonsterStartActionDataSerializer.Serialize(__value1));
			}
			// The option is stored from the text its serializer returns, converted to SysJsonData
			// on assignment.
			__jsonData["option"] = SimJsonMonsterOptionDataSerializer.Serialize(__data.option);
			__jsonData["aiBlockId"] = __data.aiBlockId;
			__jsonData["stayTime"] = __data.stayTime;
			// Each passive id is widened from int to long in __value2, so Add is called with a
			// long; widening never changes the value.
			long __value2;
			foreach (var __value1 in __data.monsterPassiveIds) {
				__value2 = __value1;
				__jsonData["monsterPassiveIds"].Add(__value2);
			}
			__jsonData["gvgGuildName"] = __data.gvgGuildName;
			__jsonData["gvgHunterName"] = __data.gvgHunterName;
			__jsonData["gvgPosition"] = __data.gvgPosition;
			__jsonData["gvgMonsterNickName"] = __data.gvgMonsterNickName;
			return __jsonData;
		}
	}
}

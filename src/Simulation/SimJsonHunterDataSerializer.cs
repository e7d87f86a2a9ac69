/*
 * Converts hunter records between SimJsonHunterData objects and DRAROTEC JSON, in both directions.
 * Reading takes tokens from a SysJsonReader one at a time and fills a new object by key name.
 * Nested gear, action and option values are handed to their own serializers on the same reader,
 * and this loop resumes wherever each of those calls leaves the reader. Writing builds a
 * dictionary node field by field in SerializeJsonData, again delegating nested records to their
 * serializers, and Serialize renders that node as text. The reader's position is the only state
 * shared between these calls.
 */
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
	//! 狩人JSONデータ
	public class SimJsonHunterDataSerializer
	{
		/// <summary>
		/// Renders the node tree from SerializeJsonData as a string; both boolean flags are passed
		/// straight to SysJsonData.ToString, which decides the formatting.
		/// </summary>
		public static string Serialize(SimJsonHunterData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		/// <summary>
		/// Builds a new SimJsonHunterData from the reader's current position up to the end of one
		/// JSON object. Keys may arrive in any order because each is matched by name. Keys absent
		/// from the input leave their fields at whatever SimJsonHunterData sets when constructed.
		/// </summary>
		public static SimJsonHunterData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonHunterData __self = new SimJsonHunterData();

			// Each pass consumes one key token and then, inside the switch, that key's value, so
			// the next pass starts on the next key or on the closing brace.
			while (true)
			{
				var token = __reader.GetToken();

				// An opening brace is skipped rather than required. This lets the method work both
				// when the caller leaves the brace for it to read and when the caller has already
				// consumed it, as the array loops below do before handing each element to its
				// serializer.
				if (DRAROTEC.SysJsonToken.Type.ObjectBegin == token.type)
				{
					continue;
				}
				else if (DRAROTEC.SysJsonToken.Type.ObjectEnd == token.type)
				{
					// The closing brace of this object ends the read and hands control back to the
					// caller.
					break;
				}
				else if (DRAROTEC.SysJsonToken.Type.Eof == token.type)
				{ // 不正な形式なので、強制的に終了します
					// Returns the partly filled object rather than throwing, so input that ends
					// early yields only the fields read before the end.
					break;
				}

				// Any other token is taken as a key. A key seen twice is read twice and the later
				// value overwrites the earlier one; for the array keys below, the later list
				// replaces the earlier one, since each case starts a new list.
				switch (token.GetString())
				{
				case "gender":	// gender
					// Numbers are read as long and narrowed with an explicit int cast: 42 comes
					// back as 42, but a value outside the int range does not keep its value.
					__self.gender = (int)__reader.GetToken().GetLong();
					break;
				case "face":	// face
					__self.face = (int)__reader.GetToken().GetLong();
					break;
				case "weapon":	// weapon
					// The gear value's tokens are left for SimJsonGearDataSerializer to read from
					// this same reader, and this loop resumes at whatever token follows what that
					// call consumed. helmet, armor and gauntlet below work the same way.
					__self.weapon = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "helmet":	// helmet
					__self.helmet = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "armor":	// armor
					__self.armor = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "gauntlet":	// gauntlet
					__self.gauntlet = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "moncoreWeapon":	// モンコア武器
					{var tempList = new List<SimJsonGearData> ();
					// Reads a JSON array of gear records one element at a time. Each pass takes
					// one token: an opening bracket is skipped, a closing bracket or end of input
					// stops the loop, and any other token is treated as the start of an element.
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						// The element's first token, normally its opening brace, has already been
						// consumed as startToken, so the gear serializer starts inside the
						// element.
						tempList.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
					}
					// The list becomes an array only after the loop. An empty JSON array therefore
					// gives a zero-length array that replaces any earlier value, and input that
					// ends early still stores the elements read so far.
					__self.moncoreWeapon = tempList.ToArray();}
					break;
				case "moncoreHelmet":	// モンコア頭
					{var tempList = new List<SimJsonGearData> ();
					// Same element loop as moncoreWeapon, storing into moncoreHelmet; the two
					// copies below fill moncoreArmor and moncoreGauntlet in the same way.
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.moncoreHelmet = tempList.ToArray();}
					break;
				case "moncoreArmor":	// モンコア胴
					{var tempList = new List<SimJsonGearData> ();
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.moncoreArmor = tempList.ToArray();}
					break;
				case "moncoreGauntlet":	// モンコア腕
					{var tempList = new List<SimJsonGearData> ();
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.moncoreGauntlet = tempList.ToArray();}
					break;
				case "totalPower":	// totalPower
					// totalPower is copied from the input as given; nothing in this method derives
					// it from hp, power or defence.
					__self.totalPower = (int)__reader.GetToken().GetLong();
					break;
				case "hp":	// hp
					__self.hp = (int)__reader.GetToken().GetLong();
					break;
				case "power":	// power
					__self.power = (int)__reader.GetToken().GetLong();
					break;
				case "defence":	// defence
					__self.defence = (int)__reader.GetToken().GetLong();
					break;
				case "hpPlus":	// hpプラス
					// The Plus, PlusOrb and PlusMoncore variants of a stat are separate keys and
					// separate fields, so reading one never changes another.
					__self.hpPlus = (int)__reader.GetToken().GetLong();
					break;
				case "hpPlusOrb":	// hpプラス(オーブ)
					__self.hpPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "hpPlusMoncore":	// hpプラス(モンコア)
					__self.hpPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "powerPlus":	// 攻撃プラス
					__self.powerPlus = (int)__reader.GetToken().GetLong();
					break;
				case "powerPlusOrb":	// 攻撃プラス(オーブ)
					__self.powerPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "powerPlusMoncore":	// 攻撃プラス(モンコア)
					__self.powerPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "dmgRedu":	// dmgRedu
					__self.dmgRedu = (int)__reader.GetToken().GetLong();
					break;
				case "critical":	// critical
					__self.critical = (int)__reader.GetToken().GetLong();
					break;
				case "criticalPlus":	// criticalプラス
					__self.criticalPlus = (int)__reader.GetToken().GetLong();
					break;
				case "criticalPlusOrb":	// criticalプラス(オーブ)
					__self.criticalPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "criticalPlusMoncore":	// criticalプラス(モンコア)
					__self.criticalPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "attackFire":	// attackFire
					// The elemental attack and defence values and their bonus variants below all
					// use the same one-token integer read as the stats above.
					__self.attackFire = (int)__reader.GetToken().GetLong();
					break;
				case "attackWater":	// attackWater
					__self.attackWater = (int)__reader.GetToken().GetLong();
					break;
				case "attackWood":	// attackWood
					__self.attackWood = (int)__reader.GetToken().GetLong();
					break;
				case "attackLight":	// attackLight
					__self.attackLight = (int)__reader.GetToken().GetLong();
					break;
				case "attackDark":	// attackDark
					__self.attackDark = (int)__reader.GetToken().GetLong();
					break;
				case "attackFirePlus":	// attackFirePlus
					__self.attackFirePlus = (int)__reader.GetToken().GetLong();
					break;
				case "attackWaterPlus":	// attackWaterPlus
					__self.attackWaterPlus = (int)__reader.GetToken().GetLong();
					break;
				case "attackWoodPlus":	// attackWoodPlus
					__self.attackWoodPlus = (int)__reader.GetToken().GetLong();
					break;
				case "attackLightPlus":	// attackLightPlus
					__self.attackLightPlus = (int)__reader.GetToken().GetLong();
					break;
				case "attackDarkPlus":	// attackDarkPlus
					__self.attackDarkPlus = (int)__reader.GetToken().GetLong();
					break;
				case "attackFirePlusOrb":	// attackFirePlus(オーブ)
					__self.attackFirePlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "attackWaterPlusOrb":	// attackWaterPlus(オーブ)
					__self.attackWaterPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "attackWoodPlusOrb":	// attackWoodPlus(オーブ)
					__self.attackWoodPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "attackLightPlusOrb":	// attackLightPlus(オーブ)
					__self.attackLightPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "attackDarkPlusOrb":	// attackDarkPlus(オーブ)
					__self.attackDarkPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "attackFirePlusMoncore":	// attackFirePlus(モンコア)
					__self.attackFirePlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "attackWaterPlusMoncore":	// attackWaterPlus(モンコア)
					__self.attackWaterPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "attackWoodPlusMoncore":	// attackWoodPlus(モンコア)
					__self.attackWoodPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "attackLightPlusMoncore":	// attackLightPlus(モンコア)
					__self.attackLightPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "attackDarkPlusMoncore":	// attackDarkPlus(モンコア)
					__self.attackDarkPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "defenceFire":	// defenceFire
					__self.defenceFire = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWater":	// defenceWater
					__self.defenceWater = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWood":	// defenceWood
					__self.defenceWood = (int)__reader.GetToken().GetLong();
					break;
				case "defenceLight":	// defenceLight
					__self.defenceLight = (int)__reader.GetToken().GetLong();
					break;
				case "defenceDark":	// defenceDark
					__self.defenceDark = (int)__reader.GetToken().GetLong();
					break;
				case "defenceFirePlus":	// defenceFirePlus
					__self.defenceFirePlus = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWaterPlus":	// defenceWaterPlus
					__self.defenceWaterPlus = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWoodPlus":	// defenceWoodPlus
					__self.defenceWoodPlus = (int)__reader.GetToken().GetLong();
					break;
				case "defenceLightPlus":	// defenceLightPlus
					__self.defenceLightPlus = (int)__reader.GetToken().GetLong();
					break;
				case "defenceDarkPlus":	// defenceDarkPlus
					__self.defenceDarkPlus = (int)__reader.GetToken().GetLong();
					break;
				case "defenceFirePlusOrb":	// defenceFirePlus(オーブ)
					__self.defenceFirePlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWaterPlusOrb":	// defenceWaterPlus(オーブ)
					__self.defenceWaterPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWoodPlusOrb":	// defenceWoodPlus(オーブ)
					__self.defenceWoodPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "defenceLightPlusOrb":	// defenceLightPlus(オーブ)
					__self.defenceLightPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "defenceDarkPlusOrb":	// defenceDarkPlus(オーブ)
					__self.defenceDarkPlusOrb = (int)__reader.GetToken().GetLong();
					break;
				case "defenceFirePlusMoncore":	// defenceFirePlus(モンコア)
					__self.defenceFirePlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWaterPlusMoncore":	// defenceWaterPlus(モンコア)
					__self.defenceWaterPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "defenceWoodPlusMoncore":	// defenceWoodPlus(モンコア)
					__self.defenceWoodPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "defenceLightPlusMoncore":	// defenceLightPlus(モンコア)
					__self.defenceLightPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "defenceDarkPlusMoncore":	// defenceDarkPlus(モンコア)
					__self.defenceDarkPlusMoncore = (int)__reader.GetToken().GetLong();
					break;
				case "actionParams":	// アクションパラメータ
					{var tempList = new List<SimJsonHunterActionParamData> ();
					// Same array loop as the gear lists, but each element goes to
					// SimJsonHunterActionParamDataSerializer; actionCombos and actionOptions below
					// use their own element serializers the same way.
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonHunterActionParamDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.actionParams = tempList.ToArray();}
					break;
				case "actionCombos":	// アクションコンボ
					{var tempList = new List<SimJsonHunterActionComboData> ();
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonHunterActionComboDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.actionCombos = tempList.ToArray();}
					break;
				case "actionOptions":	// アクション回避優先
					{var tempList = new List<SimJsonHunterActionOptionData> ();
					while (true)
					{
						var startToken = __reader.GetToken();

						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == startToken.type)
						{
							continue;
						}
						else if (DRAROTEC.SysJsonToken.Type.ArrayEnd == startToken.type)
						{
							break;
						}
						else if (DRAROTEC.SysJsonToken.Type.Eof == startToken.type)
						{ // 不正な形式なので、強制的に終了します
							break;
						}

						tempList.Add(SimJsonHunterActionOptionDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.actionOptions = tempList.ToArray();}
					break;
				case "option":	// オプション
					// option is a single nested object, not an array, so its serializer is called
					// directly on the reader without an element loop.
					__self.option = SimJsonHunterOptionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "npcAiType":	// NPCAIタイプ
					// npcAiType is the last key this switch knows; any key not listed here falls
					// through to the default case.
					__self.npcAiType = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unmatched keys are passed to SysJsonUtil.CheckOptionParams together with
					// this type's name and the reader. Whatever that call reads from the reader
					// decides where the next pass of this loop starts.
					SysJsonUtil.CheckOptionParams("SimJsonHunterData", token.GetString(), __reader);
					break;
				}
			}

			// Reached only after a closing brace or end of input; fields whose keys never appeared
			// keep their initial values.
			return __self;
		}

		/// <summary>
		/// Builds the dictionary node for one hunter record. Keys are written in a fixed order, but
		/// the reader matches keys by name, so that order does not matter when reading back.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			// Widening int to long loses nothing, so reading back with GetLong and the int cast
			// returns the same number.
			jsonData["gender"] = (long)__data.gender;
			jsonData["face"] = (long)__data.face;
			// The nested gear value is a SysJsonData node from SerializeJsonData.
			jsonData["weapon"] = SimJsonGearDataSerializer.SerializeJsonData(__data.weapon);
			jsonData["helmet"] = SimJsonGearDataSerializer.SerializeJsonData(__data.helmet);
			jsonData["armor"] = SimJsonGearDataSerializer.SerializeJsonData(__data.armor);
			jsonData["gauntlet"] = SimJsonGearDataSerializer.SerializeJsonData(__data.gauntlet);
			// moncoreWeapon must not be null here, because foreach over a null array throws
			// NullReferenceException. An empty array runs no Add at all, and elements are appended
			// in the source array's order.
			foreach (var element in __data.moncoreWeapon)
			{
				// Each element is added as the node produced by SerializeJsonData.
				jsonData["moncoreWeapon"].Add(SimJsonGearDataSerializer.SerializeJsonData(element));
			}
			// Same pattern for moncoreHelmet, and below for moncoreArmor and moncoreGauntlet, each
			// with the same non-null requirement.
			foreach (var element in __data.moncoreHelmet)
			{
				jsonData["moncoreHelmet"].Add(SimJsonGearDataSerializer.SerializeJsonData(element));
			}
			foreach (var element in __data.moncoreArmor)
			{
				jsonData["moncoreArmor"].Add(SimJsonGearDataSerializer.SerializeJsonData(element));
			}
			foreach (var element in __data.moncoreGauntlet)
			{
				jsonData["moncoreGauntlet"].Add(SimJsonGearDataSerializer.SerializeJsonData(element));
			}
			// The scalar stats use the same key strings that the reader's switch matches, so a
			// record written here and read back by DeserializeJsonReader fills the same fields
			// with the same values.
			jsonData["totalPower"] = (long)__data.totalPower;
			jsonData["hp"] = (long)__data.hp;
			jsonData["power"] = (long)__data.power;
			jsonData["defence"] = (long)__data.defence;
			jsonData["hpPlus"] = (long)__data.hpPlus;
			jsonData["hpPlusOrb"] = (long)__data.hpPlusOrb;
			jsonData["hpPlusMoncore"] = (long)__data.hpPlusMoncore;
			jsonData["powerPlus"] = (long)__data.powerPlus;
			jsonData["powerPlusOrb"] = (long)__data.powerPlusOrb;
			jsonData["powerPlusMoncore"] = (long)__data.powerPlusMoncore;
			jsonData["dmgRedu"] = (long)__data.dmgRedu;
			jsonData["critical"] = (long)__data.critical;
			jsonData["criticalPlus"] = (long)__data.criticalPlus;
			jsonData["criticalPlusOrb"] = (long)__data.criticalPlusOrb;
			jsonData["criticalPlusMoncore"] = (long)__data.criticalPlusMoncore;
			jsonData["attackFire"] = (long)__data.attackFire;
			jsonData["attackWater"] = (long)__data.attackWater;
			jsonData["attackWood"] = (long)__data.attackWood;
			jsonData["attackLight"] = (long)__data.attackLight;
			jsonData["attackDark"] = (long)__data.attackDark;
			jsonData["attackFirePlus"] = (long)__data.attackFirePlus;
			jsonData["attackWaterPlus"] = (long)__data.attackWaterPlus;
			jsonData["attackWoodPlus"] = (long)__data.attackWoodPlus;
			jsonData["attackLightPlus"] = (long)__data.attackLightPlus;
			jsonData["attackDarkPlus"] = (long)__data.attackDarkPlus;
			jsonData["attackFirePlusOrb"] = (long)__data.attackFirePlusOrb;
			jsonData["attackWaterPlusOrb"] = (long)__data.attackWaterPlusOrb;
			jsonData["attackWoodPlusOrb"] = (long)__data.attackWoodPlusOrb;
			jsonData["attackLightPlusOrb"] = (long)__data.attackLightPlusOrb;
			jsonData["attackDarkPlusOrb"] = (long)__data.attackDarkPlusOrb;
			jsonData["attackFirePlusMoncore"] = (long)__data.attackFirePlusMoncore;
			jsonData["attackWaterPlusMoncore"] = (long)__data.attackWaterPlusMoncore;
			jsonData["attackWoodPlusMoncore"] = (long)__data.attackWoodPlusMoncore;
			jsonData["attackLightPlusMoncore"] = (long)__data.attackLightPlusMoncore;
			jsonData["attackDarkPlusMoncore"] = (long)__data.attackDarkPlusMoncore;
			jsonData["defenceFire"] = (long)__data.defenceFire;
			jsonData["defenceWater"] = (long)__data.defenceWater;
			jsonData["defenceWood"] = (long)__data.defenceWood;
			jsonData["defenceLight"] = (long)__data.defenceLight;
			jsonData["defenceDark"] = (long)__data.defenceDark;
			jsonData["defenceFirePlus"] = (long)__data.defenceFirePlus;
			jsonData["defenceWaterPlus"] = (long)__data.defenceWaterPlus;
			jsonData["defenceWoodPlus"] = (long)__data.defenceWoodPlus;
			jsonData["defenceLightPlus"] = (long)__data.defenceLightPlus;
			jsonData["defenceDarkPlus"] = (long)__data.defenceDarkPlus;
			jsonData["defenceFirePlusOrb"] = (long)__data.defenceFirePlusOrb;
			jsonData["defenceWaterPlusOrb"] = (long)__data.defenceWaterPlusOrb;
			jsonData["defenceWoodPlusOrb"] = (long)__data.defenceWoodPlusOrb;
			jsonData["defenceLightPlusOrb"] = (long)__data.defenceLightPlusOrb;
			jsonData["defenceDarkPlusOrb"] = (long)__data.defenceDarkPlusOrb;
			jsonData["defenceFirePlusMoncore"] = (long)__data.defenceFirePlusMoncore;
			jsonData["defenceWaterPlusMoncore"] = (long)__data.defenceWaterPlusMoncore;
			jsonData["defenceWoodPlusMoncore"] = (long)__data.defenceWoodPlusMoncore;
			jsonData["defenceLightPlusMoncore"] = (long)__data.defenceLightPlusMoncore;
			jsonData["defenceDarkPlusMoncore"] = (long)__data.defenceDarkPlusMoncore;
			// The action lists go through their own element serializers; like the gear lists,
			// these arrays must be non-null when this method runs.
			foreach (var element in __data.actionParams)
			{
				jsonData["actionParams"].Add(SimJsonHunterActionParamDataSerializer.SerializeJsonData(element));
			}
			foreach (var element in __data.actionCombos)
			{
				jsonData["actionCombos"].Add(SimJsonHunterActionComboDataSerializer.SerializeJsonData(element));
			}
			foreach (var element in __data.actionOptions)
			{
				jsonData["actionOptions"].Add(SimJsonHunterActionOptionDataSerializer.SerializeJsonData(element));
			}
			// The option record is written through its own serializer, as a node in the same way
			// as the gear fields.
			jsonData["option"] = SimJsonHunterOptionDataSerializer.SerializeJsonData(__data.option);
			jsonData["npcAiType"] = (long)__data.npcAiType;

			// Returning the node rather than text lets an outer record nest it as a child, the
			// same way this method nests the gear and option nodes.
			return jsonData;
		}
	}
}

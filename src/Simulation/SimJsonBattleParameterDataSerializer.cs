/*
 * Maps SimJsonBattleParameterData to and from JSON. DeserializeJsonReader walks the token stream
 * key by key and reads scalars directly. For array and object fields it hands the same reader to
 * each nested serializer (player, monster set, continue adjust, time bonus, achievement,
 * regulation, PvP rival data, gear bonus), so all of them advance one shared reader position.
 * SerializeJsonData mirrors this, writing each field under the key the reader matches, and
 * Serialize turns the resulting tree into text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBattleParameterDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBattleParameterData __data)
		{
			return SimJsonBattleParameterDataSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBattleParameterData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBattleParameterData simJsonBattleParameterData = new SimJsonBattleParameterData();
			SysJsonToken sysJsonToken;
			// An optional ObjectBegin is skipped, so the method serves both a top-level reader and
			// a nested call that already consumed the brace. ObjectEnd or EOF returns whatever was
			// filled, and absent keys keep their defaults.
			while (true)
			{
				sysJsonToken = __reader.GetToken();
				if (sysJsonToken.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (sysJsonToken.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (sysJsonToken.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				// Matching is exact on the key text. A new field needs both a case here and a line
				// in SerializeJsonData under the same key; otherwise it is written but never read
				// back, or read but never written.
				switch (sysJsonToken.GetString())
				{
				case "questId":
					// GetLong is narrowed with an int cast. In C#'s default unchecked context, a
					// value such as 4294967297 keeps only its low 32 bits and becomes 1.
					simJsonBattleParameterData.questId = (int)__reader.GetToken().GetLong();
					break;
				case "battlePlayer":
				{
					List<SimJsonBattlePlayerData> battlePlayers = new List<SimJsonBattlePlayerData>();
					// The loop skips ArrayBegin and ends at ArrayEnd or EOF. Any other token is
					// the element's opening brace, already consumed, after which the element
					// deserializer reads from the first key. For [] the loop sees ArrayBegin and
					// then ArrayEnd, and yields an empty array.
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						battlePlayers.Add(SimJsonBattlePlayerDataSerializer.DeserializeJsonReader(__reader));
					}
					// The array that was read replaces the default outright; if the key appears
					// twice, the later array wins.
					simJsonBattleParameterData.battlePlayer = battlePlayers.ToArray();
					break;
				}
				case "battleMonsterSet":
				{
					List<SimJsonBattleMonsterSet> battleMonsterSets = new List<SimJsonBattleMonsterSet>();
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						// This is the same element loop as battlePlayer, with each element parsed
						// by SimJsonBattleMonsterSetSerializer on the shared reader.
						battleMonsterSets.Add(SimJsonBattleMonsterSetSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleParameterData.battleMonsterSet = battleMonsterSets.ToArray();
					break;
				}
				case "bgTexture":
					simJsonBattleParameterData.bgTexture = __reader.GetToken().GetString();
					break;
				case "bgmNormal":
					simJsonBattleParameterData.bgmNormal = __reader.GetToken().GetString();
					break;
				case "bgmBoss":
					simJsonBattleParameterData.bgmBoss = __reader.GetToken().GetString();
					break;
				case "continueAdjust":
				{
					List<SimJsonContinueAdjustData> continueAdjusts = new List<SimJsonContinueAdjustData>();
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						// Each continue-adjust element is parsed by
						// SimJsonContinueAdjustDataSerializer; the start and stop rules match the
						// battlePlayer loop.
						continueAdjusts.Add(SimJsonContinueAdjustDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleParameterData.continueAdjust = continueAdjusts.ToArray();
					break;
				}
				case "isLimitedContinue":
					simJsonBattleParameterData.isLimitedContinue = __reader.GetToken().GetBool();
					break;
				case "limitedContinueType":
					simJsonBattleParameterData.limitedContinueType = (int)__reader.GetToken().GetLong();
					break;
				case "continuableNum":
					simJsonBattleParameterData.continuableNum = (int)__reader.GetToken().GetLong();
					break;
				case "isGetItemWithoutClear":
					simJsonBattleParameterData.isGetItemWithoutClear = __reader.GetToken().GetBool();
					break;
				case "timeBonus":
				{
					List<SimJsonTimeBonusData> timeBonuses = new List<SimJsonTimeBonusData>();
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						timeBonuses.Add(SimJsonTimeBonusDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleParameterData.timeBonus = timeBonuses.ToArray();
					break;
				}
				case "battleAchievement":
					// Object-valued keys hand over the reader without reading a token first. The
					// nested loop then consumes the opening brace itself as an ObjectBegin to
					// skip.
					simJsonBattleParameterData.battleAchievement = SimJsonBattleAchievementSerializer.DeserializeJsonReader(__reader);
					break;
				case "isNoAuto":
					simJsonBattleParameterData.isNoAuto = __reader.GetToken().GetBool();
					break;
				case "isGvG":
					simJsonBattleParameterData.isGvG = __reader.GetToken().GetBool();
					break;
				case "isSimulation":
					simJsonBattleParameterData.isSimulation = __reader.GetToken().GetBool();
					break;
				case "gvgRegulation":
				{
					List<SimJsonGvGRegulationData> gvgRegulations = new List<SimJsonGvGRegulationData>();
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						gvgRegulations.Add(SimJsonGvGRegulationDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleParameterData.gvgRegulation = gvgRegulations.ToArray();
					break;
				}
				case "pvpRivalQuestData":
					// As with battleAchievement, the reader is passed positioned at the object's
					// opening brace.
					simJsonBattleParameterData.pvpRivalQuestData = SimJsonPvPRivalQuestDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "allowMonsterEscapeNum":
					simJsonBattleParameterData.allowMonsterEscapeNum = (int)__reader.GetToken().GetLong();
					break;
				case "questGearBonus":
				{
					List<SimJsonQuestGearBonusData> questGearBonuses = new List<SimJsonQuestGearBonusData>();
					while (true)
					{
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						questGearBonuses.Add(SimJsonQuestGearBonusDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleParameterData.questGearBonus = questGearBonuses.ToArray();
					break;
				}
				default:
					// Any key not matched above goes here along with the type name and the reader,
					// and its handling is left to SysJsonUtil.
					SysJsonUtil.CheckOptionParams("SimJsonBattleParameterData", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBattleParameterData;
		}

		public static SysJsonData SerializeJsonData(SimJsonBattleParameterData __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			// Ints are widened to long, matching the GetLong call that reads them back.
			sysJsonData["questId"] = (long)__data.questId;
			SimJsonBattlePlayerData[] battlePlayer = __data.battlePlayer;
			// Array fields are written element by element as each element's Serialize text.
			// Zero-length arrays make no Add call under their key.
			for (int i = 0; i < battlePlayer.Length; i++)
			{
				SimJsonBattlePlayerData player = battlePlayer[i];
				sysJsonData["battlePlayer"].Add(SimJsonBattlePlayerDataSerializer.Serialize(player));
			}
			SimJsonBattleMonsterSet[] battleMonsterSet = __data.battleMonsterSet;
			for (int i = 0; i < battleMonsterSet.Length; i++)
			{
				SimJsonBattleMonsterSet monsterSet = battleMonsterSet[i];
				sysJsonData["battleMonsterSet"].Add(SimJsonBattleMonsterSetSerializer.Serialize(monsterSet));
			}
			sysJsonData["bgTexture"] = __data.bgTexture;
			sysJsonData["bgmNormal"] = __data.bgmNormal;
			sysJsonData["bgmBoss"] = __data.bgmBoss;
			SimJsonContinueAdjustData[] continueAdjust = __data.continueAdjust;
			for (int i = 0; i < continueAdjust.Length; i++)
			{
				SimJsonContinueAdjustData continueAdjustData = continueAdjust[i];
				sysJsonData["continueAdjust"].Add(SimJsonContinueAdjustDataSerializer.Serialize(continueAdjustData));
			}
			sysJsonData["isLimitedContinue"] = __data.isLimitedContinue;
			sysJsonData["limitedContinueType"] = (long)__data.limitedContinueType;
			sysJsonData["continuableNum"] = (long)__data.continuableNum;
			sysJsonData["isGetItemWithoutClear"] = __data.isGetItemWithoutClear;
			SimJsonTimeBonusData[] timeBonus = __data.timeBonus;
			for (int i = 0; i < timeBonus.Length; i++)
			{
				SimJsonTimeBonusData timeBonusData = timeBonus[i];
				sysJsonData["timeBonus"].Add(SimJsonTimeBonusDataSerializer.Serialize(timeBonusData));
			}
			// Nested objects are stored as the string their serializer returns, not as a
			// SysJsonData node.
			sysJsonData["battleAchievement"] = SimJsonBattleAchievementSerializer.Serialize(__data.battleAchievement);
			sysJsonData["isNoAuto"] = __data.isNoAuto;
			sysJsonData["isGvG"] = __data.isGvG;
			sysJsonData["isSimulation"] = __data.isSimulation;
			SimJsonGvGRegulationData[] gvgRegulation = __data.gvgRegulation;
			for (int i = 0; i < gvgRegulation.Length; i++)
			{
				SimJsonGvGRegulationData regulation = gvgRegulation[i];
				sysJsonData["gvgRegulation"].Add(SimJsonGvGRegulationDataSerializer.Serialize(regulation));
			}
			sysJsonData["pvpRivalQuestData"] = SimJsonPvPRivalQuestDataSerializer.Serialize(__data.pvpRivalQuestData);
			sysJsonData["allowMonsterEscapeNum"] = (long)__data.allowMonsterEscapeNum;
			SimJsonQuestGearBonusData[] questGearBonus = __data.questGearBonus;
			for (int i = 0; i < questGearBonus.Length; i++)
			{
				SimJsonQuestGearBonusData gearBonus = questGearBonus[i];
				sysJsonData["questGearBonus"].Add(SimJsonQuestGearBonusDataSerializer.Serialize(gearBonus));
			}
			return sysJsonData;
		}
	}
}

/*
 * Reads and writes one SimJsonBattlePlayerData as JSON. DeserializeJsonReader takes each key from
 * the shared reader and reads scalars itself. For the two nested objects it hands the reader to
 * SimJsonDegreeDataSerializer and SimJsonHunterDataSerializer. SerializeJsonData writes the same
 * keys, and Serialize renders the result as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBattlePlayerDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBattlePlayerData __data)
		{
			return SimJsonBattlePlayerDataSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBattlePlayerData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBattlePlayerData simJsonBattlePlayerData = new SimJsonBattlePlayerData();
			SysJsonToken sysJsonToken;
			// An optional leading ObjectBegin is skipped, which lets the battle-parameter array
			// loop call this method after consuming the element's brace. ObjectEnd or EOF returns
			// the object.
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
				switch (sysJsonToken.GetString())
				{
				case "userSpid":
					// The long is cast to int, so userSpid and userId keep only the low 32 bits of
					// out-of-range numbers.
					simJsonBattlePlayerData.userSpid = (int)__reader.GetToken().GetLong();
					break;
				case "isNpc":
					simJsonBattlePlayerData.isNpc = __reader.GetToken().GetBool();
					break;
				case "userId":
					simJsonBattlePlayerData.userId = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					simJsonBattlePlayerData.name = __reader.GetToken().GetString();
					break;
				case "degreeData":
					// No token is read here first, so the nested call starts at the object's
					// opening brace.
					simJsonBattlePlayerData.degreeData = SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "degree":
					simJsonBattlePlayerData.degree = __reader.GetToken().GetString();
					break;
				case "battleComment":
					simJsonBattlePlayerData.battleComment = __reader.GetToken().GetString();
					break;
				case "battleCommentPinch":
					simJsonBattlePlayerData.battleCommentPinch = __reader.GetToken().GetString();
					break;
				case "battleCommentGearBurst":
					simJsonBattlePlayerData.battleCommentGearBurst = __reader.GetToken().GetString();
					break;
				case "battleCommentDeath":
					simJsonBattlePlayerData.battleCommentDeath = __reader.GetToken().GetString();
					break;
				case "hunter":
					simJsonBattlePlayerData.hunter = SimJsonHunterDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "isNpcGearBurst":
					simJsonBattlePlayerData.isNpcGearBurst = __reader.GetToken().GetBool();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBattlePlayerData", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBattlePlayerData;
		}

		public static SysJsonData SerializeJsonData(SimJsonBattlePlayerData __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			// Widening to long mirrors the GetLong reads above, so written numbers read back as
			// the same int.
			sysJsonData["userSpid"] = (long)__data.userSpid;
			sysJsonData["isNpc"] = __data.isNpc;
			sysJsonData["userId"] = (long)__data.userId;
			sysJsonData["name"] = __data.name;
			// Nested objects are stored as their serializer's text output.
			sysJsonData["degreeData"] = SimJsonDegreeDataSerializer.Serialize(__data.degreeData);
			sysJsonData["degree"] = __data.degree;
			sysJsonData["battleComment"] = __data.battleComment;
			sysJsonData["battleCommentPinch"] = __data.battleCommentPinch;
			sysJsonData["battleCommentGearBurst"] = __data.battleCommentGearBurst;
			sysJsonData["battleCommentDeath"] = __data.battleCommentDeath;
			sysJsonData["hunter"] = SimJsonHunterDataSerializer.Serialize(__data.hunter);
			sysJsonData["isNpcGearBurst"] = __data.isNpcGearBurst;
			return sysJsonData;
		}
	}
}

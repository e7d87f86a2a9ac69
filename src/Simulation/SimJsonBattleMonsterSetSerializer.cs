/*
 * Reads and writes a SimJsonBattleMonsterSet as JSON through the SysJson reader and data tree.
 * DeserializeJsonReader pulls key tokens from a reader that it shares with
 * SimJsonBattleMonsterDataSerializer, so the reader's position is the state handed between the
 * nested calls. SerializeJsonData builds a dictionary node under the same key names, and Serialize
 * turns that node into text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBattleMonsterSetSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBattleMonsterSet __data)
		{
			return SimJsonBattleMonsterSetSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBattleMonsterSet DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBattleMonsterSet simJsonBattleMonsterSet = new SimJsonBattleMonsterSet();
			SysJsonToken sysJsonToken;
			// ObjectBegin is skipped rather than required, so the loop works whether or not the
			// caller already consumed the opening brace. ObjectEnd or EOF ends the loop with the
			// fields read so far.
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
				case "monster":
				{
					List<SimJsonBattleMonsterData> list = new List<SimJsonBattleMonsterData>();
					while (true)
					{
						// This token is the element's opening brace. The element deserializer then
						// starts at the element's first key, which works because its loop
						// tolerates a missing ObjectBegin.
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
						list.Add(SimJsonBattleMonsterDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBattleMonsterSet.monster = list.ToArray();
					break;
				}
				case "isBoss":
					simJsonBattleMonsterSet.isBoss = __reader.GetToken().GetBool();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBattleMonsterSet", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBattleMonsterSet;
		}

		public static SysJsonData SerializeJsonData(SimJsonBattleMonsterSet __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			SimJsonBattleMonsterData[] monster = __data.monster;
			for (int i = 0; i < monster.Length; i++)
			{
				SimJsonBattleMonsterData token = monster[i];
				// Each element is added as the text from Serialize. A zero-length array makes no
				// Add call under this key.
				sysJsonData["monster"].Add(SimJsonBattleMonsterDataSerializer.Serialize(token));
			}
			sysJsonData["isBoss"] = __data.isBoss;
			return sysJsonData;
		}
	}
}

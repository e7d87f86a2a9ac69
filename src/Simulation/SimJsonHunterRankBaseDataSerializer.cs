/*
 * Reads and writes SimJsonHunterRankBaseData with the shared token loop, matching each key by name
 * and handing reward entries to SimJsonRewardDataSerializer on the same reader. Its reward
 * handling is more tolerant than the array loops elsewhere: a JSON null for reward is accepted
 * when reading, and a null reward array is skipped when writing.
 */
using DRAROTEC;

namespace Simulation
{
	//! ハンターランク基本データ
	public class SimJsonHunterRankBaseDataSerializer
	{
		public static string Serialize(SimJsonHunterRankBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonHunterRankBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonHunterRankBaseData __self = new SimJsonHunterRankBaseData();

			while (true)
			{
				var token = __reader.GetToken();

				if (DRAROTEC.SysJsonToken.Type.ObjectBegin == token.type)
				{
					continue;
				}
				else if (DRAROTEC.SysJsonToken.Type.ObjectEnd == token.type)
				{
					break;
				}
				else if (DRAROTEC.SysJsonToken.Type.Eof == token.type)
				{ // 不正な形式なので、強制的に終了します
					break;
				}

				switch (token.GetString())
				{
				case "hunterRankId":	// ハンターランクid
					__self.hunterRankId = (int)__reader.GetToken().GetLong();
					break;
				case "icon":	// アイコン
					__self.icon = (int)__reader.GetToken().GetLong();
					break;
				case "rankNum":	// ハンターランク値
					__self.rankNum = (int)__reader.GetToken().GetLong();
					break;
				case "name":	// 名称
					__self.name = __reader.GetToken().GetString();
					break;
				case "shortName":
					__self.shortName = __reader.GetToken().GetString();
					break;
				case "layer":
					__self.layer = (int)__reader.GetToken().GetLong();
					break;
				case "rankUpPoint":
					__self.rankUpPoint = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
				{
					// The list is assigned to reward after the loop, so reward always ends up as
					// an array, never null.
					var __rewardList = new System.Collections.Generic.List<SimJsonRewardData>();
					while (true)
					{
						var __token = __reader.GetToken();
						if (DRAROTEC.SysJsonToken.Type.ArrayBegin == __token.type)
						{
							continue;
						}
						// A JSON null in place of the array ends the loop at once and leaves
						// reward empty. End of input also stops the loop, keeping the entries read
						// so far.
						if (DRAROTEC.SysJsonToken.Type.ArrayEnd == __token.type || DRAROTEC.SysJsonToken.Type.Null == __token.type || DRAROTEC.SysJsonToken.Type.Eof == __token.type)
						{
							break;
						}
						// The entry's first token has already been consumed as __token, so the
						// reward serializer begins inside the entry.
						__rewardList.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__self.reward = __rewardList.ToArray();
					// This break leaves the switch; the one inside the while only ended the array
					// loop.
					break;
				}
				default:
					SysJsonUtil.CheckOptionParams("SimJsonHunterRankBaseData", token.GetString(), __reader);
					break;
				}
			}

			return __self;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonHunterRankBaseData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			jsonData["hunterRankId"] = (long)__data.hunterRankId;
			jsonData["icon"] = (long)__data.icon;
			jsonData["rankNum"] = (long)__data.rankNum;
			jsonData["name"] = __data.name;
			jsonData["shortName"] = __data.shortName;
			jsonData["layer"] = (long)__data.layer;
			jsonData["rankUpPoint"] = (long)__data.rankUpPoint;
			// A null reward writes no entries instead of failing in foreach.
			if (__data.reward != null)
			{
				foreach (var __value in __data.reward)
				{
					jsonData["reward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(__value));
				}
			}

			return jsonData;
		}
	}
}

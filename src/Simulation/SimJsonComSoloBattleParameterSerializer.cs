/*
 * Converts the competitive solo battle parameter model to and from JSON through SysJsonData.
 * Numeric fields are read as Long and narrowed to int. Text fields are read as String. Each of the
 * three list fields is rebuilt element by element: the element is turned back into text, read with
 * a SysJsonReader, and passed to the matching nested serializer's DeserializeJsonReader. After all
 * keys are picked out, VerifyEmptyObject is called on the same object. SerializeJsonData goes the
 * other way, widening ints to long and appending list elements one by one.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 競技ソロバトルパラメータ取得
	/// </summary>
	public class SimJsonComSoloBattleParameterSerializer
	{
		/// <summary>
		/// JSONテキストからデータを復元する
		/// </summary>
		/// <param name="__jsonText">復元元のJSONテキスト</param>
		/// <returns>復元後のデータ</returns>
		public static SimJsonComSoloBattleParameter Deserialize(string __jsonText)
		{
			var jsonData = SysJsonData.CreateFromJsonText(__jsonText) ;
			var data = DeserializeJsonData(jsonData) ;
			return data ;
		}
		/// <summary>
		/// データをJSONテキストへ変換する
		/// </summary>
		/// <param name="__data">JSONテキストへ変換するデータ</param>
		/// <returns>変換後のJSONテキスト</returns>
		public static string Serialize(SimJsonComSoloBattleParameter __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		/// <summary>
		/// JSONデータからデータを復元する
		/// </summary>
		/// <param name="__jsonData">復元元のJSONデータ</param>
		/// <returns>復元後のデータ</returns>
		public static SimJsonComSoloBattleParameter DeserializeJsonData(SysJsonData __jsonData)
		{
			SimJsonComSoloBattleParameter result = new SimJsonComSoloBattleParameter() ;
			SysJsonData resJsonData = __jsonData.Pickout("res");
			// res passes true as Verify's fourth argument, as do the list fields, bgTexture and
			// cp, while msg and stat pass false.
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.res", ref resJsonData, SysJsonType.Long, true, double.MinValue, double.MaxValue, null))
			{
				// The narrowing cast is unchecked by default, so a long outside the int range
				// wraps; for example, 4294967297 becomes 1.
				result.res = (int)resJsonData.GetLong() ;
			}
			SysJsonData msgJsonData = __jsonData.Pickout("msg");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.msg", ref msgJsonData, SysJsonType.String, false, double.MinValue, double.MaxValue, null))
			{
				result.msg = msgJsonData.GetString() ;
			}
			SysJsonData statJsonData = __jsonData.Pickout("stat");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.stat", ref statJsonData, SysJsonType.Long, false, double.MinValue, double.MaxValue, null))
			{
				result.stat = (int)statJsonData.GetLong() ;
			}
			SysJsonData battlePlayerJsonData = __jsonData.Pickout("battlePlayer");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.battlePlayer", ref battlePlayerJsonData, SysJsonType.List, true, double.MinValue, double.MaxValue, null))
			{
				// The array is sized to the JSON list's Count, so an empty list gives a
				// zero-length array. If Verify fails, the default zero-length array stays, so this
				// field is not set to null here.
				result.battlePlayer = new SimJsonBattlePlayerData[battlePlayerJsonData.Count] ;
				for (int i = 0 ; i < battlePlayerJsonData.Count ; i++)
				{
					// Each element is printed back to text and re-read through SysJsonReader,
					// using the nested serializer's DeserializeJsonReader entry point rather than
					// a JsonData one.
					result.battlePlayer[i] = SimJsonBattlePlayerDataSerializer.DeserializeJsonReader(new SysJsonReader(battlePlayerJsonData[i].ToString())) ;
				}
			}
			SysJsonData battleMonsterSetJsonData = __jsonData.Pickout("battleMonsterSet");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.battleMonsterSet", ref battleMonsterSetJsonData, SysJsonType.List, true, double.MinValue, double.MaxValue, null))
			{
				result.battleMonsterSet = new SimJsonBattleMonsterSet[battleMonsterSetJsonData.Count] ;
				for (int i = 0 ; i < battleMonsterSetJsonData.Count ; i++)
				{
					// Monster set elements take the same text round trip as the player elements.
					result.battleMonsterSet[i] = SimJsonBattleMonsterSetSerializer.DeserializeJsonReader(new SysJsonReader(battleMonsterSetJsonData[i].ToString())) ;
				}
			}
			SysJsonData bgTextureJsonData = __jsonData.Pickout("bgTexture");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.bgTexture", ref bgTextureJsonData, SysJsonType.String, true, double.MinValue, double.MaxValue, null))
			{
				result.bgTexture = bgTextureJsonData.GetString() ;
			}
			SysJsonData cpJsonData = __jsonData.Pickout("cp");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.cp", ref cpJsonData, SysJsonType.Long, true, double.MinValue, double.MaxValue, null))
			{
				result.cp = (int)cpJsonData.GetLong() ;
			}
			SysJsonData entryPlayerJsonData = __jsonData.Pickout("entryPlayer");
			if (SysJsonUtil.Verify("SimJsonComSoloBattleParameter.entryPlayer", ref entryPlayerJsonData, SysJsonType.List, true, double.MinValue, double.MaxValue, null))
			{
				result.entryPlayer = new SimJsonCompeEntryPlayerData[entryPlayerJsonData.Count] ;
				for (int i = 0 ; i < entryPlayerJsonData.Count ; i++)
				{
					// Entry player elements follow the same pattern, with their own serializer.
					result.entryPlayer[i] = SimJsonCompeEntryPlayerDataSerializer.DeserializeJsonReader(new SysJsonReader(entryPlayerJsonData[i].ToString())) ;
				}
			}
			// This runs only after all eight keys have been picked out of __jsonData.
			SysJsonUtil.VerifyEmptyObject("SimJsonComSoloBattleParameter", __jsonData) ;
			return result ;
		}
		/// <summary>
		/// データからJSONデータへ変換する
		/// </summary>
		/// <param name="__data">JSONデータへ変換するデータ</param>
		/// <returns>変換後のJSONデータ</returns>
		public static SysJsonData SerializeJsonData(SimJsonComSoloBattleParameter __data)
		{
			SysJsonData result = SysJsonData.CreateDictionary() ;
			// Numbers are widened to long to match the Long type the deserializer checks for on
			// the way back in.
			result["res"] = (long)__data.res ;
			result["msg"] = __data.msg ;
			result["stat"] = (long)__data.stat ;
			// With an empty array the loop body never runs, so no Add is made for battlePlayer.
			foreach (SimJsonBattlePlayerData sourceBattlePlayer in __data.battlePlayer)
			{
				result["battlePlayer"].Add(SimJsonBattlePlayerDataSerializer.Serialize(sourceBattlePlayer)) ;
			}
			foreach (SimJsonBattleMonsterSet sourceBattleMonsterSet in __data.battleMonsterSet)
			{
				result["battleMonsterSet"].Add(SimJsonBattleMonsterSetSerializer.Serialize(sourceBattleMonsterSet)) ;
			}
			result["bgTexture"] = __data.bgTexture ;
			// cp is widened to long like res and stat.
			result["cp"] = (long)__data.cp ;
			foreach (SimJsonCompeEntryPlayerData sourceEntryPlayer in __data.entryPlayer)
			{
				result["entryPlayer"].Add(SimJsonCompeEntryPlayerDataSerializer.Serialize(sourceEntryPlayer)) ;
			}
			return result ;
		}
	}
}

/*
 * Maps a record with four integer fields and an array of nested quest records to and from JSON.
 * The integers are read as longs and narrowed to Int32. The questData array is read one element at
 * a time by handing each to SimJsonQuestSimpleDataSerializer on the same reader. It is written by
 * adding each element's dictionary under the questData key.
 */
using System;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonSuperAdventQuestData
	{
		public int bannerId;
		public int monsterId;
		public int numTry;
		public int open;
		/// <summary>
		/// Starts as an empty array, so serializing a fresh record runs the foreach zero times.
		/// </summary>
		public SimJsonQuestSimpleData[] questData = new SimJsonQuestSimpleData[0];
	}

	public class SimJsonSuperAdventQuestDataSerializer
	{
		public static string Serialize(SimJsonSuperAdventQuestData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonSuperAdventQuestData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonSuperAdventQuestData __retval = new SimJsonSuperAdventQuestData();
			for(;;) {
				var __p = __reader.GetToken();
				if(__p.type == SysJsonToken.Type.ObjectBegin) continue;
				if(__p.type == SysJsonToken.Type.ObjectEnd) break;
				if(__p.type == SysJsonToken.Type.None) break;
				switch(__p.GetString()) {
				case "monsterId":
					__retval.monsterId = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "bannerId":
					__retval.bannerId = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "numTry":
					__retval.numTry = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "open":
					__retval.open = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "questData":
					{
						List<SimJsonQuestSimpleData> __array = new List<SimJsonQuestSimpleData>();
						// Each token that is not ArrayBegin, ArrayEnd or None is consumed here as
						// __q and not passed on, so the element reader starts from the token after
						// it. An empty array ends at the first ArrayEnd and leaves questData
						// empty.
						for(;;) {
							var __q = __reader.GetToken();
							if(__q.type == SysJsonToken.Type.ArrayBegin) continue;
							if(__q.type == SysJsonToken.Type.ArrayEnd) break;
							if(__q.type == SysJsonToken.Type.None) break;
							__array.Add(SimJsonQuestSimpleDataSerializer.DeserializeJsonReader(__reader));
						}
						__retval.questData = __array.ToArray();
					}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonSuperAdventQuestData", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		/// <summary>
		/// Writes the four integers unconditionally. The questData key is touched only when there
		/// is at least one element.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonSuperAdventQuestData __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["monsterId"] = (long)__data.monsterId;
			__retval["bannerId"] = (long)__data.bannerId;
			__retval["numTry"] = (long)__data.numTry;
			__retval["open"] = (long)__data.open;
			foreach(var __e in __data.questData) {
				// Each element is added as a nested dictionary.
				__retval["questData"].Add(SimJsonQuestSimpleDataSerializer.SerializeJsonData(__e));
			}
			return __retval;
		}
	}
}

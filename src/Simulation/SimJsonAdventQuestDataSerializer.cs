/*
 * Converts a SimJsonAdventQuestData record, including its nested array of SimJsonQuestSimpleData,
 * to and from DRAROTEC JSON. Scalar keys are read directly. The questData array hands each element
 * to SimJsonQuestSimpleDataSerializer on the same reader, so each serializer must leave the reader
 * just past what it consumed.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAdventQuestDataSerializer
	{
		public static string Serialize(SimJsonAdventQuestData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonAdventQuestData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAdventQuestData __data = new SimJsonAdventQuestData();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
				{
				case "monsterId":
					__data.monsterId = (int)__reader.GetToken().GetLong();
					break;
				case "bannerId":
					__data.bannerId = (int)__reader.GetToken().GetLong();
					break;
				case "key":
					__data.key = (int)__reader.GetToken().GetLong();
					break;
				case "numClear":
					__data.numClear = (int)__reader.GetToken().GetLong();
					break;
				case "remain":
					__data.remain = (int)__reader.GetToken().GetLong();
					break;
				case "questData":
					{
						// A fresh list is built here, so a repeated questData key replaces the
						// array rather than appending to it.
						List<SimJsonQuestSimpleData> __list = new List<SimJsonQuestSimpleData>();
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							// The array's own opening bracket is skipped, and ArrayEnd or End
							// finishes the list; an empty array yields a zero-length array, not
							// null.
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// The token just read starts an element. The nested deserializer reads
							// that element's keys up to its closing brace and returns, leaving
							// this loop at the next element or at ArrayEnd.
							__list.Add(SimJsonQuestSimpleDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.questData = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAdventQuestData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAdventQuestData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["monsterId"] = (long)__data.monsterId;
			json["bannerId"] = (long)__data.bannerId;
			json["key"] = (long)__data.key;
			json["numClear"] = (long)__data.numClear;
			json["remain"] = (long)__data.remain;
			// questData must be non-null, since foreach over a null array throws; when it is
			// empty, the loop never touches the questData key.
			foreach (SimJsonQuestSimpleData v in __data.questData)
			{
				json["questData"].Add(SimJsonQuestSimpleDataSerializer.SerializeJsonData(v));
			}
			return json;
		}
	}
}

/*
 * Converts a SimJsonAdventQuestPage to and from DRAROTEC JSON: scalar fields, an array of
 * SimJsonAdventQuestData and an optional single SimJsonSuperAdventQuestData object. Nested values
 * are parsed by their own serializers on the shared reader. This page serializer is itself called
 * for each element of SimJsonAdventQuestList's page array.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAdventQuestPageSerializer
	{
		public static string Serialize(SimJsonAdventQuestPage __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonAdventQuestPage DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAdventQuestPage __data = new SimJsonAdventQuestPage();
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
				case "id":
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					__data.title = __reader.GetToken().GetString();
					break;
				case "itemId":
					__data.itemId = (int)__reader.GetToken().GetLong();
					break;
				case "numItem":
					__data.numItem = (int)__reader.GetToken().GetLong();
					break;
				case "questData":
					{
						List<SimJsonAdventQuestData> __list = new List<SimJsonAdventQuestData>();
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// Each element is handed to the advent quest data serializer, which
							// reads its own nested questData array before returning here.
							__list.Add(SimJsonAdventQuestDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.questData = __list.ToArray();
					}
					break;
				case "superQuestData":
					// For a single object the reader is passed straight on; the nested
					// deserializer skips the opening brace itself and stops at the matching
					// closing one.
					__data.superQuestData = SimJsonSuperAdventQuestDataSerializer.DeserializeJsonReader(__reader);
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAdventQuestPage", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAdventQuestPage __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = (long)__data.id;
			json["title"] = __data.title;
			json["itemId"] = (long)__data.itemId;
			json["numItem"] = (long)__data.numItem;
			// questData must be non-null for this loop, and an empty array adds nothing under its
			// key.
			foreach (SimJsonAdventQuestData v in __data.questData)
			{
				json["questData"].Add(SimJsonAdventQuestDataSerializer.SerializeJsonData(v));
			}
			// superQuestData is optional: when it is null the key is left out, so reading the JSON
			// back leaves the field at the new instance's starting value.
			if (__data.superQuestData != null)
			{
				json["superQuestData"] = SimJsonSuperAdventQuestDataSerializer.SerializeJsonData(__data.superQuestData);
			}
			return json;
		}
	}
}

/*
 * Converts a SimJsonLoginBonusData record to and from DRAROTEC JSON. The record groups four
 * optional bonus objects (normal, rookie, comeback and continuation), each read and written by its
 * own serializer, plus a totalDays count and an array of event bonuses. Serialization writes keys
 * in a different order from the switch, and reading still works because it matches keys by name.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonLoginBonusDataSerializer
	{
		public static string Serialize(SimJsonLoginBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonLoginBonusData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonLoginBonusData __data = new SimJsonLoginBonusData();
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
				case "normal":
					// Each nested object is parsed on the same reader, and its deserializer stops
					// at its own closing brace, leaving this loop at the next key.
					__data.normal = SimJsonNormalLoginBonusDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "rookie":
					__data.rookie = SimJsonRookieLoginBonusDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "comeback":
					__data.comeback = SimJsonComebackLoginBonusDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "continuation":
					__data.continuation = SimJsonContinueLoginBonusDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "totalDays":
					__data.totalDays = (int)__reader.GetToken().GetLong();
					break;
				case "events":
					{
						// A fresh list per events key means a repeated key replaces the array, and
						// an empty array gives a zero-length array rather than null.
						List<SimJsonEventLoginBonusData> list = new List<SimJsonEventLoginBonusData>();
						while (true)
						{
							DRAROTEC.SysJsonToken elem = __reader.GetToken();
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || elem.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							list.Add(SimJsonEventLoginBonusDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.events = list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonLoginBonusData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonLoginBonusData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// The four nested objects are written only when present, so a null one gets no key and
			// reads back as the new instance starts it.
			if (__data.continuation != null)
			{
				json["continuation"] = SimJsonContinueLoginBonusDataSerializer.SerializeJsonData(__data.continuation);
			}
			json["totalDays"] = __data.totalDays;
			if (__data.normal != null)
			{
				json["normal"] = SimJsonNormalLoginBonusDataSerializer.SerializeJsonData(__data.normal);
			}
			if (__data.rookie != null)
			{
				json["rookie"] = SimJsonRookieLoginBonusDataSerializer.SerializeJsonData(__data.rookie);
			}
			if (__data.comeback != null)
			{
				json["comeback"] = SimJsonComebackLoginBonusDataSerializer.SerializeJsonData(__data.comeback);
			}
			// events must be non-null, since foreach over a null array throws, and an empty array
			// writes nothing under its key.
			foreach (SimJsonEventLoginBonusData __v in __data.events)
			{
				json["events"].Add(SimJsonEventLoginBonusDataSerializer.SerializeJsonData(__v));
			}
			return json;
		}
	}
}

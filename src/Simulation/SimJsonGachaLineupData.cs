/*
 * Converts one gacha lineup between its fields and a DRAROTEC JSON tree. The reader fills a new
 * instance key by key until the object or the input ends. The writer builds a dictionary node from
 * the fields. In both directions, each nested gacha entry goes through SimJsonGachaDataSerializer.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGachaLineupData
	{
		public int lineupId;
		public bool isOpen;
		public string title = string.Empty;
		/// <summary>
		/// Starts as an empty array rather than null, so a lineup whose JSON has no gacha key can
		/// still be looped over.
		/// </summary>
		public SimJsonGachaData[] gacha = new SimJsonGachaData[0];
	}
}

namespace Simulation
{
	public class SimJsonGachaLineupDataSerializer
	{

		public static string Serialize( SimJsonGachaLineupData __data )
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGachaLineupData DeserializeJsonReader( SysJsonReader __reader ) {
			var data = new SimJsonGachaLineupData();

			while(true)
			{
				var token = __reader.GetToken();

				if(token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(token.type == SysJsonToken.Type.End)
				{
					break;
				}

				// Keys are matched by name, so their order in the JSON does not matter, and a key
				// seen twice keeps its last value.
				switch(token.GetString())
				{
				case "lineupId":
					data.lineupId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					data.title = __reader.GetToken().GetString();
					break;
				case "isOpen":
					data.isOpen = __reader.GetToken().GetBool();
					break;
				case "gacha":
					var list_gacha = new System.Collections.Generic.List<SimJsonGachaData>();
					while(true)
					{
						var token_gacha = __reader.GetToken();
						// ArrayBegin is skipped. Any other token that is not ArrayEnd or End is
						// taken as the start of one element, and the nested reader consumes that
						// element's remaining tokens.
						if(token_gacha.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(token_gacha.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(token_gacha.type == SysJsonToken.Type.End)
						{
							break;
						}

						list_gacha.Add(SimJsonGachaDataSerializer.DeserializeJsonReader(__reader));
					}
					data.gacha = list_gacha.ToArray();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaLineupData", token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGachaLineupData __data ) {
			var jdata = DRAROTEC.SysJsonData.CreateDictionary();
			jdata["lineupId"] = (long)__data.lineupId;
			jdata["title"] = __data.title;
			jdata["isOpen"] = __data.isOpen;
			foreach(var value in __data.gacha)
			{
				jdata["gacha"].Add(SimJsonGachaDataSerializer.Serialize(value));
			}
			return jdata;
		}
	}
}

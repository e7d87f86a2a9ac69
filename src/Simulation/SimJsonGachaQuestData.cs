/*
 * Holds one gacha quest entry and converts it to and from DRAROTEC JSON, reading keys in any order
 * until the closing brace or the end of input. Its questData array is parsed by
 * SimJsonQuestSimpleDataSerializer. SimJsonGachaQuestListSerializer uses this serializer for each
 * element of its own questData array.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGachaQuestData
	{
		public int monsterId;
		public int getOrder;
		public bool isNew;
		/// <summary>
		/// Empty by default, so an entry without a lineupId key can still be iterated without a
		/// null check.
		/// </summary>
		public int[] lineupId = new int[0];
		public SimJsonQuestSimpleData[] questData = new SimJsonQuestSimpleData[0];
		public int tab;
	}
}

namespace Simulation
{
	public class SimJsonGachaQuestDataSerializer
	{

		public static string Serialize( SimJsonGachaQuestData __data )
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGachaQuestData DeserializeJsonReader( SysJsonReader __reader ) {
			var data = new SimJsonGachaQuestData();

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

				switch(token.GetString())
				{
				case "monsterId":
					data.monsterId = (int)__reader.GetToken().GetLong();
					break;
				case "getOrder":
					data.getOrder = (int)__reader.GetToken().GetLong();
					break;
				case "isNew":
					data.isNew = __reader.GetToken().GetBool();
					break;
				case "lineupId":
					var list_lineupId = new System.Collections.Generic.List<int>();
					while(true)
					{
						var token_lineupId = __reader.GetToken();
						if(token_lineupId.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(token_lineupId.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(token_lineupId.type == SysJsonToken.Type.End)
						{
							break;
						}

						// Unlike the object arrays, each element here is the token itself, with no
						// nested reader call: the JSON array [3, 5] yields the int array {3, 5}.
						list_lineupId.Add((int)token_lineupId.GetLong());
					}
					data.lineupId = list_lineupId.ToArray();
					break;
				case "questData":
					var list_questData = new System.Collections.Generic.List<SimJsonQuestSimpleData>();
					while(true)
					{
						var token_questData = __reader.GetToken();
						if(token_questData.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(token_questData.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(token_questData.type == SysJsonToken.Type.End)
						{
							break;
						}

						// The token read just before, normally the element's opening brace, is
						// already consumed when the nested reader takes over.
						list_questData.Add(SimJsonQuestSimpleDataSerializer.DeserializeJsonReader(__reader));
					}
					data.questData = list_questData.ToArray();
					break;
				case "tab":
					data.tab = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaQuestData", token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Writes each field under the key the reader looks for, with ints widened to long. Nested
		/// quest entries are added as the SysJsonData nodes that SerializeJsonData returns.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGachaQuestData __data ) {
			var jdata = DRAROTEC.SysJsonData.CreateDictionary();
			jdata["monsterId"] = (long)__data.monsterId;
			jdata["getOrder"] = (long)__data.getOrder;
			jdata["isNew"] = __data.isNew;
			foreach(var value in __data.lineupId)
			{
				jdata["lineupId"].Add((long)value);
			}
			foreach(var value in __data.questData)
			{
				jdata["questData"].Add(SimJsonQuestSimpleDataSerializer.SerializeJsonData(value));
			}
			jdata["tab"] = (long)__data.tab;
			return jdata;
		}
	}
}

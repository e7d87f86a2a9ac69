/*
 * Holds the gacha quest list response (result code, status, message, hash and an array of
 * SimJsonGachaQuestData) and converts it to and from DRAROTEC JSON.
 * SimSeqHttpRequestGachaQuestList parses server text with the reader here.
 * SimSeqDummyServerGachaQuestList supplies a default instance of this type.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGachaQuestList
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		/// <summary>
		/// Copied as an opaque string in both directions; nothing here interprets it.
		/// </summary>
		public string hash = string.Empty;
		public SimJsonGachaQuestData[] questData = new SimJsonGachaQuestData[0];
	}
}

namespace Simulation
{
	public class SimJsonGachaQuestListSerializer
	{

		public static string Serialize( SimJsonGachaQuestList __data )
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGachaQuestList DeserializeJsonReader( SysJsonReader __reader ) {
			var data = new SimJsonGachaQuestList();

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
				case "res":
					// A missing res key leaves res at 0, which is also what the dummy server's
					// default instance carries.
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "hash":
					data.hash = __reader.GetToken().GetString();
					break;
				case "questData":
					var list_questData = new System.Collections.Generic.List<SimJsonGachaQuestData>();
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

						list_questData.Add(SimJsonGachaQuestDataSerializer.DeserializeJsonReader(__reader));
					}
					// Each element goes through SimJsonGachaQuestDataSerializer, so the nested
					// lineupId and questData arrays are read the same way one level down.
					data.questData = list_questData.ToArray();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaQuestList", token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Sets res, msg, stat and hash, and leaves the questData key untouched when the array is
		/// empty.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGachaQuestList __data ) {
			var jdata = DRAROTEC.SysJsonData.CreateDictionary();
			jdata["res"] = (long)__data.res;
			jdata["msg"] = __data.msg;
			jdata["stat"] = (long)__data.stat;
			jdata["hash"] = __data.hash;
			foreach(var value in __data.questData)
			{
				jdata["questData"].Add(SimJsonGachaQuestDataSerializer.SerializeJsonData(value));
			}
			return jdata;
		}
	}
}

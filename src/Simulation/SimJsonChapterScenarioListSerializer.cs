/*
 * Converts the chapter scenario list response between SimJsonChapterScenarioList and DRAROTEC
 * JSON. DeserializeJsonReader reads res, msg, stat and a scenario array, handing each element to
 * SimJsonScenarioTitleDataSerializer. SerializeJsonData builds a dictionary node from the same
 * fields, and Serialize renders it as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonChapterScenarioListSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonChapterScenarioListSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonChapterScenarioList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonChapterScenarioList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonChapterScenarioList();
			// Each pass reads a key and then its value, and None ends reading early. A key not
			// listed here is passed, with the reader and the class name, to CheckOptionParams.
			while(true) {
				var __token = __reader.GetToken();
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.None) {
					break;
				}
				switch(__token.GetString()) {
				case "res":
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "scenario":
				{
					var list__=new List<SimJsonScenarioTitleData>();
					// The array loop skips ArrayBegin, and each other token starts one element
					// read by the element deserializer, until ArrayEnd or None. An empty array
					// gives scenario an empty array, not null.
					while(true) {
						var __tok=__reader.GetToken();
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.None) {
							break;
						}
						list__.Add( SimJsonScenarioTitleDataSerializer.DeserializeJsonReader(__reader) );
					}
					data.scenario = list__.ToArray();
				}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonChapterScenarioList", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonChapterScenarioList __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			jsonData[ "res"  ] = (long)__data.res;
			jsonData[ "msg"  ] = __data.msg;
			jsonData[ "stat" ] = (long)__data.stat;
			// Elements are added as the strings that Serialize returns. When scenario is empty,
			// the scenario key is not touched here.
			foreach(var d in __data.scenario) {
				jsonData[ "scenario" ].Add( SimJsonScenarioTitleDataSerializer.Serialize(d) );
			}
			return jsonData;
		}
	} // SimJsonChapterScenarioList
	
} // Simulation

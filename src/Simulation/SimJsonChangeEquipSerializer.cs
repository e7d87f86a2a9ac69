/*
 * Converts the change-equip response between SimJsonChangeEquip and DRAROTEC JSON.
 * DeserializeJsonReader walks SysJsonReader tokens as key/value pairs and passes each deckData
 * element to SimJsonDeckDataSerializer. SerializeJsonData builds a dictionary node from the
 * object, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonChangeEquipSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonChangeEquipSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonChangeEquip __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonChangeEquip DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonChangeEquip();
			// Each pass reads a key and then its value token. Keys may arrive in any order, and a
			// repeated key overwrites the earlier value. A missing key keeps its default, and a
			// None token ends reading with a partial result.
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
				case "deckData":
				{
					var list__=new List<SimJsonDeckData>();
					// Each pass takes an element's first token and lets the element deserializer
					// read on to that element's end. Reading stops at ArrayEnd or None.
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
						list__.Add( SimJsonDeckDataSerializer.DeserializeJsonReader(__reader) );
					}
					data.deckData = list__.ToArray();
				}
					break;
				case "nextTutorialId":
					data.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonChangeEquip", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonChangeEquip __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			jsonData[ "res"  ] = (long)__data.res;
			jsonData[ "msg"  ] = __data.msg;
			jsonData[ "stat" ] = (long)__data.stat;
			// Each element is added as the string that Serialize returns. When deckData is empty,
			// this loop never touches the deckData key.
			foreach(var d in __data.deckData) {
				jsonData[ "deckData" ].Add( SimJsonDeckDataSerializer.Serialize(d) );
			}
			jsonData[ "nextTutorialId" ] = (long)__data.nextTutorialId;
			return jsonData;
		}
	} // SimJsonChangeEquip
	
} // Simulation

/*
 * Converts the change-main-monster response (res, msg, stat) between SimJsonChangeMainMonster and
 * DRAROTEC JSON. DeserializeJsonReader reads key/value tokens from a SysJsonReader,
 * SerializeJsonData builds a dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonChangeMainMonsterSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonChangeMainMonsterSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonChangeMainMonster __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonChangeMainMonster DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonChangeMainMonster();
			// ObjectBegin is skipped, and ObjectEnd or None stops the loop. Any other token is
			// taken as a key and the next token as its value, so a repeated key keeps its last
			// value and an absent key keeps its default.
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
					// The value is read as a long and cast to int, so a number outside int range
					// is not kept as sent.
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonChangeMainMonster", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonChangeMainMonster __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			jsonData[ "res"  ] = (long)__data.res;
			jsonData[ "msg"  ] = __data.msg;
			jsonData[ "stat" ] = (long)__data.stat;
			return jsonData;
		}
	} // SimJsonChangeMainMonster
	
} // Simulation

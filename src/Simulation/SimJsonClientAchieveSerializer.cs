/*
 * Converts the client-achieve response (res, msg, stat) between SimJsonClientAchieve and DRAROTEC
 * JSON. DeserializeJsonReader parses tokens from a SysJsonReader, SerializeJsonData builds a
 * dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonClientAchieveSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonClientAchieveSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonClientAchieve __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonClientAchieve DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonClientAchieve();
			// Trace for {"res":0,"stat":2}: ObjectBegin is skipped, key res takes 0 and key stat
			// takes 2. ObjectEnd then stops the loop, and msg keeps its default empty string.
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
				default:
					// Keys other than res, msg and stat go to CheckOptionParams with the class
					// name and the reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonClientAchieve", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonClientAchieve __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			jsonData[ "res"  ] = (long)__data.res;
			jsonData[ "msg"  ] = __data.msg;
			jsonData[ "stat" ] = (long)__data.stat;
			return jsonData;
		}
	} // SimJsonClientAchieve
	
} // Simulation

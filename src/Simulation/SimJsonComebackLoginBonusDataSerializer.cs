/*
 * Converts comeback login bonus data between SimJsonComebackLoginBonusData and DRAROTEC JSON.
 * DeserializeJsonReader reads the scalar fields from key/value tokens and reads the two reward
 * arrays one element at a time through SimJsonRewardDataSerializer. SerializeJsonData writes the
 * same keys into a dictionary node, and Serialize renders that node as text. The two arrays are
 * read by identical loops that differ only in the field they fill.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonComebackLoginBonusDataSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonComebackLoginBonusDataSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonComebackLoginBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonComebackLoginBonusData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonComebackLoginBonusData();
			// The loop ends at ObjectEnd, or at None when input runs out. In that case it returns
			// a partly filled object without error.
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
				case "banner":
					// The number is read as a long and cast to int, and banner, bg, loginDays and
					// remainDays are all narrowed this way.
					data.banner = (int)__reader.GetToken().GetLong();
					break;
				case "bg":
					data.bg = (int)__reader.GetToken().GetLong();
					break;
				case "period":
					data.period = __reader.GetToken().GetString();
					break;
				case "title":
					data.title = __reader.GetToken().GetString();
					break;
				case "loginDays":
					data.loginDays = (int)__reader.GetToken().GetLong();
					break;
				case "remainDays":
					data.remainDays = (int)__reader.GetToken().GetLong();
					break;
				case "todayRewards":
				{
					var list__=new List<SimJsonRewardData>();
					// ArrayBegin is skipped, and ArrayEnd or None stops the loop. Every other
					// token begins one reward, which SimJsonRewardDataSerializer reads through to
					// its end. A key seen twice replaces the whole array.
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
						list__.Add( SimJsonRewardDataSerializer.DeserializeJsonReader(__reader) );
					}
					data.todayRewards = list__.ToArray();
				}
					break;
				case "tomorrowRewards":
				{
					var list__=new List<SimJsonRewardData>();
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
						list__.Add( SimJsonRewardDataSerializer.DeserializeJsonReader(__reader) );
					}
					data.tomorrowRewards = list__.ToArray();
				}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonComebackLoginBonusData", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonComebackLoginBonusData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			jsonData[ "banner"  ] = (long)__data.banner;
			jsonData[ "bg"  ] = (long)__data.bg;
			jsonData[ "period"  ] = __data.period;
			jsonData[ "title"  ] = __data.title;
			jsonData[ "loginDays"  ] = (long)__data.loginDays;
			jsonData[ "remainDays"  ] = (long)__data.remainDays;
			// Rewards are added as the strings that Serialize returns. An empty array leaves its
			// key untouched here.
			foreach(var d in __data.todayRewards) {
				jsonData[ "todayRewards" ].Add( SimJsonRewardDataSerializer.Serialize(d) );
			}
			foreach(var d in __data.tomorrowRewards) {
				jsonData[ "tomorrowRewards" ].Add( SimJsonRewardDataSerializer.Serialize(d) );
			}
			return jsonData;
		}
	} // SimJsonComebackLoginBonusData
	
} // Simulation

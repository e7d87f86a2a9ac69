/*
 * Holds an event scenario list reply and converts it to and from the SysJson types. The reply has
 * a result code, a message, a status and an array of scenario title entries. Reading fills res,
 * msg and stat directly and collects scenario elements through SimJsonScenarioTitleDataSerializer.
 * Writing builds a SysJsonData dictionary that Serialize renders as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonEventScenarioList
	/// </summary>
	public class SimJsonEventScenarioList
	{
		/// <summary>
		/// デフォルト ResultCode.SUCCESS 必須 
		/// </summary>
		public int res;
		/// <summary>
		/// デフォルト String.Empty 必須 
		/// </summary>
		public string msg = String.Empty;
		/// <summary>
		/// デフォルト 0 必須 
		/// </summary>
		public int stat;
		/// <summary>
		/// デフォルト {} 必須 
		/// </summary>
		public SimJsonScenarioTitleData[] scenario = new SimJsonScenarioTitleData[0];

	}

	/// <summary>
	/// シリアライザー Gaia.struct.SimJsonEventScenarioList
	/// </summary>
	public class SimJsonEventScenarioListSerializer
	{
#pragma warning disable 0219
		public static string Serialize( SimJsonEventScenarioList __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// ObjectEnd or Invalid ends the object and ObjectBegin is skipped. Any other token is a
		/// key, and its value is read next.
		/// </summary>
		public static SimJsonEventScenarioList DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonEventScenarioList data = new SimJsonEventScenarioList();
			while( true ) {
				SysJsonToken token = __reader.GetToken();
				if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				string __valueName = token.GetString();
				switch( __valueName ) {
				case "res": do { data.res = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "msg": do { data.msg = __reader.GetToken().GetString(); break; } while( false ); break;
				case "stat": do { data.stat = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				// For "scenario":[{...},{...}], this loop consumes each element's opening token
				// and lets the element reader take the rest, giving a two-element array. ArrayEnd
				// or Invalid stops collection.
				case "scenario": {
						List<SimJsonScenarioTitleData> __cache_scenario = new List<SimJsonScenarioTitleData>();
						while( true ) {
							SysJsonToken token__cache_scenario = __reader.GetToken();
							if( token__cache_scenario.type == SysJsonToken.Type.ArrayEnd || token__cache_scenario.type == SysJsonToken.Type.Invalid ) { break; } else if ( token__cache_scenario.type == SysJsonToken.Type.ArrayBegin) { continue; }
							__cache_scenario.Add( SimJsonScenarioTitleDataSerializer.DeserializeJsonReader( __reader ) );
						}
						data.scenario = __cache_scenario.ToArray();
						break;
					}
				// Unlisted keys are passed to CheckOptionParams, and their values are not read
				// here.
				default:
					SysJsonUtil.CheckOptionParams( "SimJsonEventScenarioList", __valueName, __reader );
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData( SimJsonEventScenarioList __data )
		{
			SysJsonData jd = SysJsonData.CreateDictionary();
			jd["res"] = (SysJsonData)(long)__data.res;
			jd["msg"] = (SysJsonData)__data.msg;
			jd["stat"] = (SysJsonData)(long)__data.stat;
			// Each scenario entry is rendered to text by the element serializer and cast to
			// SysJsonData before it is appended. An empty array means jd is never indexed with
			// this key.
			foreach( var item in __data.scenario ) {
				jd["scenario"].Add( (SysJsonData)SimJsonScenarioTitleDataSerializer.Serialize(item) );
			}
			return jd;
		}
	}
}

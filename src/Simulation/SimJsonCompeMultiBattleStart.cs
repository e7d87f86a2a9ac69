/*
 * Holds the battle start reply, which adds msHost and msPort to the res/msg/stat header, and
 * converts it to and from JSON. It uses a flat key loop with no nested objects or arrays.
 */
using System;

namespace Simulation
{
	public class SimJsonCompeMultiBattleStart
	{
		public int res = (int)0;
		public string msg = string.Empty;
		public int stat = (int)0;
		/// <summary>
		/// msHost and msPort default to an empty string and 0, and these are the values the dummy
		/// server's default-constructed reply carries.
		/// </summary>
		public string msHost = string.Empty;
		public int msPort = (int)0;
	}

	public class SimJsonCompeMultiBattleStartSerializer
	{
		public static string Serialize(SimJsonCompeMultiBattleStart __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeMultiBattleStart DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeMultiBattleStart __json = new SimJsonCompeMultiBattleStart();
			// A key missing from the reply keeps its default; reaching Last returns whatever was
			// read.
			for(;;){
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ){
					continue;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ){
					break;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.Last ){
					break;
				}
				switch( __token.GetString() )
				{
					case "res":
						__json.res = (int)__reader.GetToken().GetLong() ;
						break;
					case "msg":
						__json.msg = __reader.GetToken().GetString() ;
						break;
					case "stat":
						__json.stat = (int)__reader.GetToken().GetLong() ;
						break;
					case "msHost":
						__json.msHost = __reader.GetToken().GetString() ;
						break;
					case "msPort":
						// The port arrives as a long token and is cast to int.
						__json.msPort = (int)__reader.GetToken().GetLong() ;
						break;
					default:
						// Unknown keys go to CheckOptionParams.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeMultiBattleStart", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeMultiBattleStart __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			// All five keys are written on every call, including defaults.
			__json["res"] = __data.res;
			__json["msg"] = __data.msg;
			__json["stat"] = __data.stat;
			__json["msHost"] = __data.msHost;
			__json["msPort"] = __data.msPort;
			return __json;
		}

	}
}

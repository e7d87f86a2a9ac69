/*
 * Converts SimJsonCroProJoinState to and from JSON using only res, msg and stat.
 * DeserializeJsonReader reads key tokens from a SysJsonReader into a new instance, and
 * SerializeJsonData writes the same three keys into a dictionary.
 */
using System;

// CROProJoinState取得レスポンスクラス


namespace Simulation
{
	public class SimJsonCroProJoinStateSerializer
	{
		public static string Serialize( SimJsonCroProJoinState __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCroProJoinState DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCroProJoinState __instance = new SimJsonCroProJoinState();
			
			// Ends at ObjectEnd or EndOfText; with input {"res":1} only res changes, while msg
			// stays empty and stat stays 0.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "res":
					{
						__instance.res = (int)__reader.GetToken().GetLong();
					}
					break;
				case "msg":
					{
						__instance.msg = __reader.GetToken().GetString();
					}
					break;
				case "stat":
					{
						__instance.stat = (int)__reader.GetToken().GetLong();
					}
					break;
				default:
					// Any other key is handed to CheckOptionParams with the type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCroProJoinState",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCroProJoinState __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["res"] = (DRAROTEC.SysJsonData)__data.res;
			
			// StringProperty
			__dict["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			
			// IntProperty
			__dict["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			
			return __dict;
		}
	}
}

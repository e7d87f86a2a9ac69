/*
 * Converts SimJsonCreate to and from JSON. res, msg and stat carry the outcome, while account and
 * uuid carry the created account's values. SimSeqHttpRequestCreate passes the response text
 * through DeserializeJsonReader, and SerializeJsonData writes the same five keys.
 */
using System;

// アカウント作成リクエストクラス


namespace Simulation
{
	public class SimJsonCreateSerializer
	{
		public static string Serialize( SimJsonCreate __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCreate DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCreate __instance = new SimJsonCreate();
			
			// Reads key tokens until ObjectEnd or EndOfText; missing strings stay empty and
			// missing numbers stay 0.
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
				case "account":
					{
						// account and uuid take the token's string as is.
						__instance.account = __reader.GetToken().GetString();
					}
					break;
				case "uuid":
					{
						__instance.uuid = __reader.GetToken().GetString();
					}
					break;
				default:
					// Unrecognised keys go to CheckOptionParams with the type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCreate",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCreate __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["res"] = (DRAROTEC.SysJsonData)__data.res;
			
			// StringProperty
			__dict["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			
			// IntProperty
			__dict["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			
			// StringProperty
			__dict["account"] = (DRAROTEC.SysJsonData)__data.account;
			
			// StringProperty
			__dict["uuid"] = (DRAROTEC.SysJsonData)__data.uuid;
			
			return __dict;
		}
	}
}

/*
 * Converts SimJsonContinueLoginBonusData to and from JSON. The nested reward object is delegated
 * to SimJsonRewardDataSerializer in both directions, sharing the same reader when reading.
 */
using System;

// クリアできなかったユーザを救う継続ログインボーナス挑戦情報クラス


namespace Simulation
{
	public class SimJsonContinueLoginBonusDataSerializer
	{
		public static string Serialize( SimJsonContinueLoginBonusData __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonContinueLoginBonusData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonContinueLoginBonusData __instance = new SimJsonContinueLoginBonusData();

			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "days":
					{
						__instance.days = (int)__reader.GetToken().GetLong();
					}
					break;
				case "reward":
					{
						// If the key is missing, the reward keeps the instance created with the
						// object; when present, a newly read one replaces it.
						__instance.reward = (SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContinueLoginBonusData",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonContinueLoginBonusData __data )
		{
			// The nested reward is stored as the SysJsonData tree that
			// SimJsonRewardDataSerializer.SerializeJsonData returns, so it needs no cast.
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["days"] = (DRAROTEC.SysJsonData)__data.days;
			
			// StructProperty
			__dict["reward"] = (SimJsonRewardDataSerializer.SerializeJsonData(__data.reward));
			
			return __dict;
		}
	}
}

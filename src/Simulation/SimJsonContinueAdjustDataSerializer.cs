/*
 * Maps SimJsonContinueAdjustData to and from JSON using the four integer keys continueCount,
 * downHp, downAttack and downDefense. DeserializeJsonReader reads key tokens from a SysJsonReader
 * until the object ends. SerializeJsonData writes the same keys into a SysJsonData dictionary,
 * which Serialize turns into text.
 */
using System;

// クリアできなかったユーザを救う補正挑戦情報クラス


namespace Simulation
{
	public class SimJsonContinueAdjustDataSerializer
	{
		public static string Serialize( SimJsonContinueAdjustData __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonContinueAdjustData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonContinueAdjustData __instance = new SimJsonContinueAdjustData();

			// Stops at ObjectEnd or EndOfText; a key absent from the input leaves its field at 0.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "continueCount":
					{
						// Each value is read as long and cast to int, so out-of-range numbers wrap
						// in C#'s default unchecked context.
						__instance.continueCount = (int)__reader.GetToken().GetLong();
					}
					break;
				case "downHp":
					{
						__instance.downHp = (int)__reader.GetToken().GetLong();
					}
					break;
				case "downAttack":
					{
						__instance.downAttack = (int)__reader.GetToken().GetLong();
					}
					break;
				case "downDefense":
					{
						__instance.downDefense = (int)__reader.GetToken().GetLong();
					}
					break;
				default:
					// Unrecognised keys are passed to CheckOptionParams together with this type's
					// name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContinueAdjustData",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonContinueAdjustData __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["continueCount"] = (DRAROTEC.SysJsonData)__data.continueCount;
			
			// IntProperty
			__dict["downHp"] = (DRAROTEC.SysJsonData)__data.downHp;
			
			// IntProperty
			__dict["downAttack"] = (DRAROTEC.SysJsonData)__data.downAttack;
			
			// IntProperty
			__dict["downDefense"] = (DRAROTEC.SysJsonData)__data.downDefense;
			
			return __dict;
		}
	}
}

/*
 * Converts a PvP quest-monster entry to and from JSON. The entry holds a count, wave, limit and
 * two rate values that are kept as strings. Reading fills a default-valued object key by key, and
 * writing emits the five keys into a SysJsonData dictionary.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonPvPQuestMonsterInfo
	{
		public int				num;
		public int				wave;
		/// <summary>
		/// attackRate and hpRate are read as string tokens and kept as text; no number is parsed
		/// from them here.
		/// </summary>
		public string			attackRate = string.Empty;
		public string			hpRate = string.Empty;
		public int				limit;
	}

	public class SimJsonPvPQuestMonsterInfoSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPQuestMonsterInfoSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPQuestMonsterInfo __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPQuestMonsterInfo DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			SimJsonPvPQuestMonsterInfo __result = new SimJsonPvPQuestMonsterInfo();
			
			
			// An ObjectBegin is skipped, and ObjectEnd or end of input ends the object. Missing
			// keys leave 0 or an empty string.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "num":
						// Narrowed from long to int without a range check.
						__result.num = (int)__reader.GetToken().GetLong();
						break;
					case "wave":
						__result.wave = (int)__reader.GetToken().GetLong();
						break;
					case "attackRate":
						__result.attackRate = __reader.GetToken().GetString();
						break;
					case "hpRate":
						__result.hpRate = __reader.GetToken().GetString();
						break;
					case "limit":
						__result.limit = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys other than the five fields are passed to CheckOptionParams with
						// this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPQuestMonsterInfo", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPQuestMonsterInfo __data )
		{
			// All five keys are always written, including any that were absent on input, which
			// carry their default values.
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["num"] = (DRAROTEC.SysJsonData)__data.num;
			__result["wave"] = (DRAROTEC.SysJsonData)__data.wave;
			__result["attackRate"] = (DRAROTEC.SysJsonData)__data.attackRate;
			__result["hpRate"] = (DRAROTEC.SysJsonData)__data.hpRate;
			__result["limit"] = (DRAROTEC.SysJsonData)__data.limit;
			return __result;
		}

	}
}

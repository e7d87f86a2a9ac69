/*
 * Holds a rankType and rank pair and maps it to and from JSON. It has no nested objects or arrays.
 */
using System;

namespace Simulation
{
	public class SimJsonCompeRankingReport
	{
		public int rankType = (int)0;
		public int rank = (int)0;
	}

	public class SimJsonCompeRankingReportSerializer
	{
		public static string Serialize(SimJsonCompeRankingReport __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeRankingReport DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeRankingReport __json = new SimJsonCompeRankingReport();
			// A reply missing either key leaves that field at 0. Input that ends in Last still
			// returns the partial object.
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
					case "rankType":
						// Both values are narrowed from long to int.
						__json.rankType = (int)__reader.GetToken().GetLong() ;
						break;
					case "rank":
						__json.rank = (int)__reader.GetToken().GetLong() ;
						break;
					default:
						// Any other key goes to CheckOptionParams with the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeRankingReport", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeRankingReport __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			// Both keys are always written, even when 0.
			__json["rankType"] = __data.rankType;
			__json["rank"] = __data.rank;
			return __json;
		}

	}
}

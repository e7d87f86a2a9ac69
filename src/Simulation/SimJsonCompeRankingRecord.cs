/*
 * Holds one past ranking entry (date, logo, rankType, rank, score) and converts it to and from
 * JSON with a flat key loop. date and logo are kept as raw strings.
 */
using System;

namespace Simulation
{
	public class SimJsonCompeRankingRecord
	{
		/// <summary>
		/// date is never parsed, so whatever text the server sends passes through unchanged in both
		/// directions.
		/// </summary>
		public string date = string.Empty;
		public string logo = string.Empty;
		public int rankType = (int)0;
		public int rank = (int)0;
		public int score = (int)0;
	}

	public class SimJsonCompeRankingRecordSerializer
	{
		public static string Serialize(SimJsonCompeRankingRecord __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeRankingRecord DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeRankingRecord __json = new SimJsonCompeRankingRecord();
			// Missing keys leave empty strings or 0, and input ending in Last returns the partial
			// record.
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
					case "date":
						__json.date = __reader.GetToken().GetString() ;
						break;
					case "logo":
						__json.logo = __reader.GetToken().GetString() ;
						break;
					case "rankType":
						// rankType, rank and score are each narrowed from long to int.
						__json.rankType = (int)__reader.GetToken().GetLong() ;
						break;
					case "rank":
						__json.rank = (int)__reader.GetToken().GetLong() ;
						break;
					case "score":
						__json.score = (int)__reader.GetToken().GetLong() ;
						break;
					default:
						// Unknown keys go to CheckOptionParams under this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeRankingRecord", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeRankingRecord __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			// All five keys are always written, including empty or zero values.
			__json["date"] = __data.date;
			__json["logo"] = __data.logo;
			__json["rankType"] = __data.rankType;
			__json["rank"] = __data.rank;
			__json["score"] = __data.score;
			return __json;
		}

	}
}

/*
 * Converts a PvP ranking response to and from JSON. The response holds res, msg and stat, the top
 * player and score, the player's own score and rank, a ranking list and a url string. The
 * deserializer fills a default-valued object, delegating the first player and each ranking entry
 * to their serializers. The serializer writes them back into a SysJsonData dictionary. The dummy
 * server answers a SimSeqHttpRequestPvPRanking with an untouched new response.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// Reference fields start non-null, so a response missing first, ranking or url still has an
	/// empty player, a zero-length array and an empty string.
	/// </summary>
	public class SimJsonPvPRanking
	{
		public int				res;
		public string			msg = string.Empty;
		public int				stat;
		public SimJsonPlayerData	first = new SimJsonPlayerData();
		public int				firstScore;
		public int				playerScore;
		public int				playerRank;
		public SimJsonPvPRankingData[]	ranking = new SimJsonPvPRankingData[0];
		public string			url = string.Empty;
	}

	public class SimJsonPvPRankingSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPRankingSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPRanking __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPRanking DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			// Keys that never arrive leave the initializer values in place.
			SimJsonPvPRanking __result = new SimJsonPvPRanking();
			
			
			// ObjectBegin is skipped, and ObjectEnd or end of input ends parsing. Any other token
			// is treated as a key.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "res":
						// Numbers are read as long and narrowed to int without a range check.
						__result.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						__result.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						__result.stat = (int)__reader.GetToken().GetLong();
						break;
					case "first":
						// The first player is parsed from the shared reader, which continues after
						// that object ends.
						__result.first = SimJsonPlayerDataSerializer.DeserializeJsonReader( __reader );
						break;
					case "firstScore":
						__result.firstScore = (int)__reader.GetToken().GetLong();
						break;
					case "playerScore":
						__result.playerScore = (int)__reader.GetToken().GetLong();
						break;
					case "playerRank":
						__result.playerRank = (int)__reader.GetToken().GetLong();
						break;
					case "ranking":
					{
						// Array tokens other than brackets are consumed before each element reader
						// runs. ArrayEnd or end of input stops the loop, and an empty array gives
						// a zero-length result.
						List<SimJsonPvPRankingData> __array = new List<SimJsonPvPRankingData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPRankingDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.ranking = __array.ToArray();
						break;
					}
					case "url":
						__result.url = __reader.GetToken().GetString();
						break;
					default:
						// Keys without a case are passed to CheckOptionParams with this type's
						// name.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPRanking", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPRanking __data )
		{
			// All scalar and nested keys are written even when they hold defaults. The ranking key
			// only appears if the array has at least one entry.
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["res"] = (DRAROTEC.SysJsonData)__data.res;
			__result["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			__result["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			// The first player is turned into text by its serializer's Serialize and cast to
			// SysJsonData.
			__result["first"] = (DRAROTEC.SysJsonData)SimJsonPlayerDataSerializer.Serialize(__data.first);
			__result["firstScore"] = (DRAROTEC.SysJsonData)__data.firstScore;
			__result["playerScore"] = (DRAROTEC.SysJsonData)__data.playerScore;
			__result["playerRank"] = (DRAROTEC.SysJsonData)__data.playerRank;
			foreach(var item in __data.ranking)
			{
				// Each ranking entry is serialized to text, cast, and appended under ranking in
				// array order.
				__result["ranking"].Add( (DRAROTEC.SysJsonData)SimJsonPvPRankingDataSerializer.Serialize(item) );
			}
			__result["url"] = (DRAROTEC.SysJsonData)__data.url;
			return __result;
		}

	}

	public class SimSeqDummyServerPvPRanking : DRAROTEC.SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// The request that created this server, kept from the constructor.
		/// </summary>
		private SimSeqHttpRequestPvPRanking request_;

		public SimSeqDummyServerPvPRanking( SimSeqHttpRequestPvPRanking request )
		{
			request_ = request;
		}

		/// <summary>
		/// Completes immediately with a new SimJsonPvPRanking, so scores and ranks are 0, strings
		/// are empty and ranking is empty.
		/// </summary>
		protected override void cmdEntry()
		{
			var data = new SimJsonPvPRanking();
			
			Done( data );
		}
	}
}

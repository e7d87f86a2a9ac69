/*
 * Holds the result of an event ranking quest run and converts it to and from the SysJson types.
 * The result has scores, clear and best times, current and next rank positions, a time-ranking
 * flag, and an array of contest score entries in normal. Reading matches keys to fields and passes
 * each normal element to SimJsonContestQuestResultScoreSerializer. Writing builds a SysJsonData
 * dictionary with one entry per field, and Serialize renders it as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Gaia.struct.SimJsonEventQuestRankingResultData
	/// </summary>
	public class SimJsonEventQuestRankingResultData
	{
		/// <summary>
		/// デフォルト 0 必須 クエストキー
		/// </summary>
		public int questId;
		/// <summary>
		/// デフォルト {} 必須 
		/// </summary>
		public SimJsonContestQuestResultScore[] normal = new SimJsonContestQuestResultScore[0];
		/// <summary>
		/// デフォルト 0 必須 スコア
		/// </summary>
		public int score;
		/// <summary>
		/// デフォルト 0 必須 累計スコア
		/// </summary>
		public int scoreSum;
		/// <summary>
		/// デフォルト 0 必須 クリアタイム
		/// </summary>
		public int clearTime;
		/// <summary>
		/// デフォルト 0 必須 ベストタイム
		/// </summary>
		public int bestTime;
		/// <summary>
		/// デフォルト false 必須 記録が更新されたか
		/// </summary>
		public bool isNewRecord;
		/// <summary>
		/// デフォルト "" 必須 報酬獲得メッセージ
		/// </summary>
		public string rewardMessage = "";
		/// <summary>
		/// デフォルト 0 必須 現在の累積スコアランク
		/// </summary>
		public int nowScoreSumRank;
		/// <summary>
		/// デフォルト 0 必須 次の累積スコアランク
		/// </summary>
		public int nextScoreSum;
		/// <summary>
		/// デフォルト 0 必須 次の累積スコアランク内での順位
		/// </summary>
		public int nextScoreSumRank;
		/// <summary>
		/// デフォルト 0 必須 現在のベストタイムランク
		/// </summary>
		public int nowTimeRank;
		/// <summary>
		/// デフォルト 0 必須 次のベストタイムランクスコア
		/// </summary>
		public int nextTimeScore;
		/// <summary>
		/// デフォルト 0 必須 次のベストタイムランク内での順位
		/// </summary>
		public int nextTimeRank;
		/// <summary>
		/// デフォルト false 必須 タイムランキングが有効化されているか
		/// </summary>
		public bool timeRankingValid;

	}

	/// <summary>
	/// シリアライザー Gaia.struct.SimJsonEventQuestRankingResultData
	/// </summary>
	public class SimJsonEventQuestRankingResultDataSerializer
	{
#pragma warning disable 0219

		/// <summary>
		/// Renders the dictionary built by SerializeJsonData as text, so a change to the written
		/// fields belongs there.
		/// </summary>
		public static string Serialize( SimJsonEventQuestRankingResultData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Reads one object up to its ObjectEnd. An Invalid token ends it early with the fields
		/// read so far, and ObjectBegin is skipped whether or not the caller already consumed it.
		/// </summary>
		public static SimJsonEventQuestRankingResultData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonEventQuestRankingResultData data = new SimJsonEventQuestRankingResultData();
			while( true ) {
				SysJsonToken token = __reader.GetToken();
				if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
				string __valueName = token.GetString();
				switch( __valueName ) {
				// Every integer field here, including times and ranks, is read as long and
				// narrowed with (int). In the default unchecked context, a value beyond int range
				// keeps only its low 32 bits.
				case "questId": do { data.questId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				// ArrayBegin is skipped, and ArrayEnd or Invalid ends collection. Any other token
				// starts an element that SimJsonContestQuestResultScoreSerializer reads to its
				// end. "normal":[] stores an empty array, and a key that never appears leaves the
				// initial empty array.
				case "normal": {
						List<SimJsonContestQuestResultScore> __cache_normal = new List<SimJsonContestQuestResultScore>();
						while( true ) {
							SysJsonToken token__cache_normal = __reader.GetToken();
							if( token__cache_normal.type == SysJsonToken.Type.ArrayEnd || token__cache_normal.type == SysJsonToken.Type.Invalid ) { break; } else if ( token__cache_normal.type == SysJsonToken.Type.ArrayBegin) { continue; }
							__cache_normal.Add( SimJsonContestQuestResultScoreSerializer.DeserializeJsonReader( __reader ) );
						}
						data.normal = __cache_normal.ToArray();
						break;
					}
				case "score": do { data.score = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "scoreSum": do { data.scoreSum = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "clearTime": do { data.clearTime = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "bestTime": do { data.bestTime = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "isNewRecord": do { data.isNewRecord = __reader.GetToken().GetBool(); break; } while( false ); break;
				case "rewardMessage": do { data.rewardMessage = __reader.GetToken().GetString(); break; } while( false ); break;
				case "nowScoreSumRank": do { data.nowScoreSumRank = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "nextScoreSum": do { data.nextScoreSum = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "nextScoreSumRank": do { data.nextScoreSumRank = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "nowTimeRank": do { data.nowTimeRank = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "nextTimeScore": do { data.nextTimeScore = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "nextTimeRank": do { data.nextTimeRank = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
				case "timeRankingValid": do { data.timeRankingValid = __reader.GetToken().GetBool(); break; } while( false ); break;
				// Keys not listed go to CheckOptionParams with this type's name; the value after
				// them is not read in this method.
				default:
					SysJsonUtil.CheckOptionParams( "SimJsonEventQuestRankingResultData", __valueName, __reader );
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Writes every field in declaration order, widening ints to long to match GetLong on the
		/// read side.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonEventQuestRankingResultData __data )
		{
			SysJsonData jd = SysJsonData.CreateDictionary();
			jd["questId"] = (SysJsonData)(long)__data.questId;
			// Each normal element is appended as the SysJsonData tree built by
			// SimJsonContestQuestResultScoreSerializer.SerializeJsonData, not as text from
			// Serialize. An empty normal means jd is never indexed under this key.
			foreach( var item in __data.normal ) {
				jd["normal"].Add( SimJsonContestQuestResultScoreSerializer.SerializeJsonData(item) );
			}
			jd["score"] = (SysJsonData)(long)__data.score;
			jd["scoreSum"] = (SysJsonData)(long)__data.scoreSum;
			jd["clearTime"] = (SysJsonData)(long)__data.clearTime;
			jd["bestTime"] = (SysJsonData)(long)__data.bestTime;
			jd["isNewRecord"] = (SysJsonData)__data.isNewRecord;
			jd["rewardMessage"] = (SysJsonData)__data.rewardMessage;
			jd["nowScoreSumRank"] = (SysJsonData)(long)__data.nowScoreSumRank;
			jd["nextScoreSum"] = (SysJsonData)(long)__data.nextScoreSum;
			jd["nextScoreSumRank"] = (SysJsonData)(long)__data.nextScoreSumRank;
			jd["nowTimeRank"] = (SysJsonData)(long)__data.nowTimeRank;
			jd["nextTimeScore"] = (SysJsonData)(long)__data.nextTimeScore;
			jd["nextTimeRank"] = (SysJsonData)(long)__data.nextTimeRank;
			jd["timeRankingValid"] = (SysJsonData)__data.timeRankingValid;
			return jd;
		}
	}
}

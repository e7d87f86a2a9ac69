/*
 * Converts a PvP quest-result record to and from JSON. The record holds quest and wave ids, a
 * nested rival-quest object, several badge counts, rank, next point and a reward message. Reading
 * walks the reader's keys into a default-valued object and delegates rivalQuestData to its own
 * serializer. Writing emits every key into a SysJsonData dictionary.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// rivalQuestData starts as a new object and rewardMessage as an empty string, so neither is
	/// null when its key is missing.
	/// </summary>
	public class SimJsonPvPQuestResultData
	{
		public int				questId;
		public int				wave;
		public SimJsonPvPRivalQuestData	rivalQuestData = new SimJsonPvPRivalQuestData();
		public int				rivalRateBadge;
		public int				myRateBadge;
		public int				getBadge;
		public int				totalBadge;
		public int				nowBadge;
		public int				rank;
		public int				nextPoint;
		public string			rewardMessage = string.Empty;
	}

	public class SimJsonPvPQuestResultDataSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPQuestResultDataSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPQuestResultData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPQuestResultData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			// Keys never seen keep 0, an empty string or the default nested object.
			SimJsonPvPQuestResultData __result = new SimJsonPvPQuestResultData();
			
			
			// A leading ObjectBegin is skipped, and ObjectEnd or end of input stops the loop. Each
			// other token is a key whose value is read next.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "questId":
						// Each integer field is read as a long and narrowed to int by an unchecked
						// cast.
						__result.questId = (int)__reader.GetToken().GetLong();
						break;
					case "wave":
						__result.wave = (int)__reader.GetToken().GetLong();
						break;
					case "rivalQuestData":
						// The nested object is read from the same reader, which resumes here after
						// its end.
						__result.rivalQuestData = SimJsonPvPRivalQuestDataSerializer.DeserializeJsonReader( __reader );
						break;
					case "rivalRateBadge":
						__result.rivalRateBadge = (int)__reader.GetToken().GetLong();
						break;
					case "myRateBadge":
						__result.myRateBadge = (int)__reader.GetToken().GetLong();
						break;
					case "getBadge":
						__result.getBadge = (int)__reader.GetToken().GetLong();
						break;
					case "totalBadge":
						__result.totalBadge = (int)__reader.GetToken().GetLong();
						break;
					case "nowBadge":
						__result.nowBadge = (int)__reader.GetToken().GetLong();
						break;
					case "rank":
						__result.rank = (int)__reader.GetToken().GetLong();
						break;
					case "nextPoint":
						__result.nextPoint = (int)__reader.GetToken().GetLong();
						break;
					case "rewardMessage":
						__result.rewardMessage = __reader.GetToken().GetString();
						break;
					default:
						// Unknown keys are handed to CheckOptionParams with this type's name and
						// the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPQuestResultData", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPQuestResultData __data )
		{
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["questId"] = (DRAROTEC.SysJsonData)__data.questId;
			__result["wave"] = (DRAROTEC.SysJsonData)__data.wave;
			// The nested object is first serialized to text by its own Serialize and then cast to
			// SysJsonData.
			__result["rivalQuestData"] = (DRAROTEC.SysJsonData)SimJsonPvPRivalQuestDataSerializer.Serialize(__data.rivalQuestData);
			__result["rivalRateBadge"] = (DRAROTEC.SysJsonData)__data.rivalRateBadge;
			__result["myRateBadge"] = (DRAROTEC.SysJsonData)__data.myRateBadge;
			__result["getBadge"] = (DRAROTEC.SysJsonData)__data.getBadge;
			__result["totalBadge"] = (DRAROTEC.SysJsonData)__data.totalBadge;
			__result["nowBadge"] = (DRAROTEC.SysJsonData)__data.nowBadge;
			__result["rank"] = (DRAROTEC.SysJsonData)__data.rank;
			__result["nextPoint"] = (DRAROTEC.SysJsonData)__data.nextPoint;
			__result["rewardMessage"] = (DRAROTEC.SysJsonData)__data.rewardMessage;
			return __result;
		}

	}
}

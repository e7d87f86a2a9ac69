/*
 * Reads and writes the contest top response as JSON. DeserializeJsonReader pulls tokens from one
 * SysJsonReader and fills a SimJsonContestTop by key. It hands the nested reward and quest
 * objects, and each element of the three object arrays, to their own serializers on that same
 * reader, so each call leaves the reader just past its value. SerializeJsonData builds a
 * SysJsonData dictionary under the same key names, and Serialize renders it as text. The key
 * strings in both methods must stay identical for written data to read back into the same fields.
 */
using System;
using System.Collections.Generic;

// GVGのtop情報レスポンスクラス


namespace Simulation
{
	public class SimJsonContestTopSerializer
	{
		/// <summary>
		/// Renders the SerializeJsonData tree as a string; both boolean flags go to
		/// SysJsonData.ToString unchanged.
		/// </summary>
		public static string Serialize( SimJsonContestTop __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// Returns a new instance. Keys that never appear leave their fields as the constructor set
		/// them, and a repeated key overwrites the earlier value.
		/// </summary>
		public static SimJsonContestTop DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonContestTop __instance = new SimJsonContestTop();
			
			// Each pass takes one token, either a key name or an object marker. The case for a
			// known key reads that key's value, so the next pass starts at the following key.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				// Skipping ObjectBegin lets the reader be handed over either before or after the
				// object's opening brace.
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				// EndOfText also ends the loop, so truncated input returns the fields read up to
				// that point.
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "res":
					{
						// Integers are read as long and narrowed by the int cast; in C#'s default
						// unchecked context 2147483648 becomes -2147483648.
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
				case "status":
					{
						__instance.status = (int)__reader.GetToken().GetLong();
					}
					break;
				case "contestEventType":
					{
						__instance.contestEventType = (int)__reader.GetToken().GetLong();
					}
					break;
				case "title":
					{
						__instance.title = __reader.GetToken().GetString();
					}
					break;
				case "startTime":
					{
						// startTime and endTime keep the full long value with no narrowing.
						__instance.startTime = __reader.GetToken().GetLong();
					}
					break;
				case "endTime":
					{
						__instance.endTime = __reader.GetToken().GetLong();
					}
					break;
				case "score":
					{
						__instance.score = (int)__reader.GetToken().GetLong();
					}
					break;
				case "ranking":
					{
						__instance.ranking = (int)__reader.GetToken().GetLong();
					}
					break;
				case "nowRankingReward":
					{
						// The reward serializer reads the whole nested object from the same
						// reader, so the loop resumes at the key after it.
						__instance.nowRankingReward = (SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					break;
				case "nextScore":
					{
						__instance.nextScore = (int)__reader.GetToken().GetLong();
					}
					break;
				case "nextRanking":
					{
						__instance.nextRanking = (int)__reader.GetToken().GetLong();
					}
					break;
				case "nextRankingReward":
					{
						__instance.nextRankingReward = (SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					break;
				case "questData":
					{
						__instance.questData = (SimJsonContestQuestDataSerializer.DeserializeJsonReader(__reader));
					}
					break;
				case "bannerId":
					{
						__instance.bannerId = (int)__reader.GetToken().GetLong();
					}
					break;
				case "rankingReward":
					{
						List<SimJsonGvGRewardData> __list_rankingReward = new List<SimJsonGvGRewardData>();
						
						// Reads array tokens until ArrayEnd. A leading ArrayBegin is skipped, and
						// EndOfText stops early with the elements read so far.
						for(;;)
						{
							DRAROTEC.SysJsonToken __token1 = __reader.GetToken();
							
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
							
							// The token just taken here is the element's first one, so the element
							// serializer starts after it and reads keys up to the element's
							// ObjectEnd.
							__list_rankingReward.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						
						// When the key is present the field gets a new array; an input of []
						// yields a zero-length array.
						__instance.rankingReward = __list_rankingReward.ToArray();
					}
					break;
				case "equipBonus":
					{
						List<SimJsonGvGBonusData> __list_equipBonus = new List<SimJsonGvGBonusData>();
						
						for(;;)
						{
							DRAROTEC.SysJsonToken __token1 = __reader.GetToken();
							
							// Same element loop as rankingReward, producing SimJsonGvGBonusData
							// entries.
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
							
							__list_equipBonus.Add(SimJsonGvGBonusDataSerializer.DeserializeJsonReader(__reader));
						}
						
						__instance.equipBonus = __list_equipBonus.ToArray();
					}
					break;
				case "regulation":
					{
						List<SimJsonGvGRegulationData> __list_regulation = new List<SimJsonGvGRegulationData>();
						
						for(;;)
						{
							DRAROTEC.SysJsonToken __token1 = __reader.GetToken();
							
							// Same element loop again, producing SimJsonGvGRegulationData entries.
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
							
							__list_regulation.Add(SimJsonGvGRegulationDataSerializer.DeserializeJsonReader(__reader));
						}
						
						__instance.regulation = __list_regulation.ToArray();
					}
					break;
				default:
					// Keys not listed above go to SysJsonUtil.CheckOptionParams with the type name
					// and the key; how the reader moves past that value is decided there.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestTop",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		/// <summary>
		/// Builds a dictionary node keyed exactly as DeserializeJsonReader expects. Scalars use
		/// SysJsonData's explicit conversions, and nested objects go through their own serializers.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonContestTop __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["res"] = (DRAROTEC.SysJsonData)__data.res;
			
			// StringProperty
			__dict["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			
			// IntProperty
			__dict["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			
			// IntProperty
			__dict["status"] = (DRAROTEC.SysJsonData)__data.status;
			
			// IntProperty
			__dict["contestEventType"] = (DRAROTEC.SysJsonData)__data.contestEventType;
			
			// StringProperty
			__dict["title"] = (DRAROTEC.SysJsonData)__data.title;
			
			// LongProperty
			__dict["startTime"] = (DRAROTEC.SysJsonData)__data.startTime;
			
			// LongProperty
			__dict["endTime"] = (DRAROTEC.SysJsonData)__data.endTime;
			
			// IntProperty
			__dict["score"] = (DRAROTEC.SysJsonData)__data.score;
			
			// IntProperty
			__dict["ranking"] = (DRAROTEC.SysJsonData)__data.ranking;
			
			// StructProperty
			__dict["nowRankingReward"] = (DRAROTEC.SysJsonData)(SimJsonGvGRewardDataSerializer.Serialize(__data.nowRankingReward));
			
			// IntProperty
			__dict["nextScore"] = (DRAROTEC.SysJsonData)__data.nextScore;
			
			// IntProperty
			__dict["nextRanking"] = (DRAROTEC.SysJsonData)__data.nextRanking;
			
			// StructProperty
			__dict["nextRankingReward"] = (DRAROTEC.SysJsonData)(SimJsonGvGRewardDataSerializer.Serialize(__data.nextRankingReward));
			
			// StructProperty
			__dict["questData"] = (DRAROTEC.SysJsonData)(SimJsonContestQuestDataSerializer.Serialize(__data.questData));
			
			// IntProperty
			__dict["bannerId"] = (DRAROTEC.SysJsonData)__data.bannerId;
			
			// StructArrayProperty
			foreach( SimJsonGvGRewardData __item in __data.rankingReward )
			{
				__dict["rankingReward"].Add( (DRAROTEC.SysJsonData)(SimJsonGvGRewardDataSerializer.Serialize(__item)) );
			}
			
			// StructArrayProperty
			foreach( SimJsonGvGBonusData __item in __data.equipBonus )
			{
				__dict["equipBonus"].Add( (DRAROTEC.SysJsonData)(SimJsonGvGBonusDataSerializer.Serialize(__item)) );
			}
			
			// StructArrayProperty
			foreach( SimJsonGvGRegulationData __item in __data.regulation )
			{
				__dict["regulation"].Add( (DRAROTEC.SysJsonData)(SimJsonGvGRegulationDataSerializer.Serialize(__item)) );
			}
			
			return __dict;
		}
	}
}

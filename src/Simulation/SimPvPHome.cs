/*
 * Holds the PvP home-screen response and converts it to and from JSON. It carries three nested
 * objects, five reward or bonus arrays and two contest values alongside res, msg and stat. The
 * serializer reads keys into a default-valued object, delegating nested objects and array elements
 * to their own serializers, and writes them back into a SysJsonData dictionary. The request class
 * sends no fields, parses the reply through the serializer and caches it for the result-code
 * getters. On the dummy-server path it waits on SimSeqDummyServerPvPHome, which answers with an
 * empty response.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// Every reference field starts non-null. A response missing pvpData, weekResult or
	/// rankPerformance still has default nested objects, and missing arrays stay zero-length.
	/// </summary>
	public class SimJsonPvPHome
	{
		public int				res;
		public string			msg = string.Empty;
		public int				stat;
		public SimJsonPvPData	pvpData = new SimJsonPvPData();
		public SimJsonPvPResultData	weekResult = new SimJsonPvPResultData();
		public SimJsonPvPPerformanceData	rankPerformance = new SimJsonPvPPerformanceData();
		public SimJsonPvPRewardData[]	rankReward = new SimJsonPvPRewardData[0];
		public SimJsonPvPRewardData[]	rivalReward = new SimJsonPvPRewardData[0];
		public SimJsonPvPRewardData[]	allReward = new SimJsonPvPRewardData[0];
		public SimJsonPvPBonusData[]	equipBonus = new SimJsonPvPBonusData[0];
		public SimJsonPvPBonusData[]	monsterBonus = new SimJsonPvPBonusData[0];
		public int				contestStatus;
		public int				contestEventType;
	}

	public class SimJsonPvPHomeSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPHomeSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPHome __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPHome DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			// Fields whose keys never appear keep the defaults set by the field initializers.
			SimJsonPvPHome __result = new SimJsonPvPHome();
			
			
			// The key loop skips ObjectBegin and stops at ObjectEnd or end of input. Because the
			// brace is skipped, this reader also works when called with the brace already
			// consumed.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "res":
						// Read as a long and narrowed to int by an unchecked cast.
						__result.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						__result.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						__result.stat = (int)__reader.GetToken().GetLong();
						break;
					case "pvpData":
						// The nested object is parsed straight from the shared reader. When the
						// nested reader returns, the outer loop continues from the token after the
						// nested object's end.
						__result.pvpData = SimJsonPvPDataSerializer.DeserializeJsonReader( __reader );
						break;
					case "weekResult":
						__result.weekResult = SimJsonPvPResultDataSerializer.DeserializeJsonReader( __reader );
						break;
					case "rankPerformance":
						__result.rankPerformance = SimJsonPvPPerformanceDataSerializer.DeserializeJsonReader( __reader );
						break;
					case "rankReward":
					{
						// Each array follows the same pattern. ArrayBegin is skipped, ArrayEnd or
						// end of input ends it, and any other token is consumed before the element
						// reader takes over from the next token.
						List<SimJsonPvPRewardData> __array = new List<SimJsonPvPRewardData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPRewardDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.rankReward = __array.ToArray();
						break;
					}
					case "rivalReward":
					{
						List<SimJsonPvPRewardData> __array = new List<SimJsonPvPRewardData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPRewardDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.rivalReward = __array.ToArray();
						break;
					}
					case "allReward":
					{
						List<SimJsonPvPRewardData> __array = new List<SimJsonPvPRewardData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPRewardDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.allReward = __array.ToArray();
						break;
					}
					case "equipBonus":
					{
						List<SimJsonPvPBonusData> __array = new List<SimJsonPvPBonusData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPBonusDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.equipBonus = __array.ToArray();
						break;
					}
					case "monsterBonus":
					{
						List<SimJsonPvPBonusData> __array = new List<SimJsonPvPBonusData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPBonusDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.monsterBonus = __array.ToArray();
						break;
					}
					case "contestStatus":
						// contestStatus and contestEventType are read like the other ints and stay
						// 0 when absent.
						__result.contestStatus = (int)__reader.GetToken().GetLong();
						break;
					case "contestEventType":
						__result.contestEventType = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Unlisted keys go to CheckOptionParams together with this type's name and
						// the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPHome", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPHome __data )
		{
			// Scalars and nested objects are always written, while each array key is only indexed
			// inside its loop and is absent when its array is empty.
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["res"] = (DRAROTEC.SysJsonData)__data.res;
			__result["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			__result["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			// Nested objects go through the child serializer's Serialize. They are built as text
			// first and then cast to SysJsonData.
			__result["pvpData"] = (DRAROTEC.SysJsonData)SimJsonPvPDataSerializer.Serialize(__data.pvpData);
			__result["weekResult"] = (DRAROTEC.SysJsonData)SimJsonPvPResultDataSerializer.Serialize(__data.weekResult);
			__result["rankPerformance"] = (DRAROTEC.SysJsonData)SimJsonPvPPerformanceDataSerializer.Serialize(__data.rankPerformance);
			foreach(var item in __data.rankReward)
			{
				// Reward and bonus elements are likewise turned to text by Serialize and cast
				// before being appended under their key.
				__result["rankReward"].Add( (DRAROTEC.SysJsonData)SimJsonPvPRewardDataSerializer.Serialize(item) );
			}
			foreach(var item in __data.rivalReward)
			{
				__result["rivalReward"].Add( (DRAROTEC.SysJsonData)SimJsonPvPRewardDataSerializer.Serialize(item) );
			}
			foreach(var item in __data.allReward)
			{
				__result["allReward"].Add( (DRAROTEC.SysJsonData)SimJsonPvPRewardDataSerializer.Serialize(item) );
			}
			foreach(var item in __data.equipBonus)
			{
				__result["equipBonus"].Add( (DRAROTEC.SysJsonData)SimJsonPvPBonusDataSerializer.Serialize(item) );
			}
			foreach(var item in __data.monsterBonus)
			{
				__result["monsterBonus"].Add( (DRAROTEC.SysJsonData)SimJsonPvPBonusDataSerializer.Serialize(item) );
			}
			// The contest fields are written after the arrays, matching the order they were read
			// in.
			__result["contestStatus"] = (DRAROTEC.SysJsonData)__data.contestStatus;
			__result["contestEventType"] = (DRAROTEC.SysJsonData)__data.contestEventType;
			return __result;
		}

	}

	public class SimSeqDummyServerPvPHome : DRAROTEC.SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// The request that created this server, kept from the constructor.
		/// </summary>
		private SimSeqHttpRequestPvPHome request_;

		public SimSeqDummyServerPvPHome( SimSeqHttpRequestPvPHome request )
		{
			request_ = request;
		}

		/// <summary>
		/// Completes immediately with a new SimJsonPvPHome, so every field holds its initializer
		/// value.
		/// </summary>
		protected override void cmdEntry()
		{
			var data = new SimJsonPvPHome();
			
			Done( data );
		}
	}

	public class SimSeqHttpRequestPvPHome : SimSeqHttpRequestBase
	{
		private DRAROTEC.SysCommandRequest request_;

		private SimJsonPvPHome __jsonResult = null;
		public SimJsonPvPHome jsonResult{ get{ return __jsonResult; } }

		override protected string url{ get{ return "/socialsv/game/pvp/PvPHome.do"; } }

		/// <summary>
		/// PvP home takes no request fields, so nothing is added to the HTTP request.
		/// </summary>
		override protected void setupField_( DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		override protected object Deserialize(string __jsonText)
		{
			// Stores the parsed reply so jsonResult and the GetRes overrides can use it.
			__jsonResult = SimJsonPvPHomeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			// Phase 0 starts the dummy server and waits on it; phase 1 takes its result and
			// completes this request.
			switch( phase )
			{
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerPvPHome( this ) ) );
				++phase;
				break;

			case 1:
				{
					SimJsonPvPHome __pvphome;
					// The as cast gives null for any other result type, leaving jsonResult null.
					__pvphome = lastRequest.result as SimJsonPvPHome;
					__jsonResult = __pvphome;
					Done( __pvphome );
				}
				break;
			}
		}
		
		override protected int GetResCode()
		{
			// Returns -1 when no response is held, otherwise the parsed res.
			return __jsonResult == null ? -1 : __jsonResult.res;
		}
		override protected string GetErrorMessage()
		{
			return __jsonResult == null ? string.Empty : __jsonResult.msg;
		}
		override protected int GetResStatus()
		{
			return __jsonResult == null ? -1 : __jsonResult.stat;
		}
	}
}

/*
 * Holds a PvP formation-list response as plain fields and converts it to and from JSON. The
 * serializer reads keys from a SysJsonReader into a new object and builds a SysJsonData dictionary
 * back out of one. The request class sends an optional playerId field, parses the reply text
 * through the serializer, and keeps the parsed object so the result code, message and status can
 * be read from it. On the dummy-server path, the request first starts
 * SimSeqDummyServerPvPFormationList, which completes with a default-valued response. On its next
 * phase it takes that result from lastRequest.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// Response fields. Any key absent from the JSON keeps its initial value here, so arrays stay
	/// empty rather than null and msg stays an empty string.
	/// </summary>
	public class SimJsonPvPFormationList
	{
		/// <summary>
		/// res, msg and stat are what the request's GetResCode, GetErrorMessage and GetResStatus
		/// overrides return once a response is held.
		/// </summary>
		public int				res;
		public string			msg = string.Empty;
		public int				stat;
		public SimJsonPvPFormationData[]	formation = new SimJsonPvPFormationData[0];
		public SimJsonPvPQuestMonsterInfo[]	monster = new SimJsonPvPQuestMonsterInfo[0];
		public SimJsonPvPBonusData[]	equipBonus = new SimJsonPvPBonusData[0];
		public SimJsonPvPBonusData[]	monsterBonus = new SimJsonPvPBonusData[0];
	}

	public class SimJsonPvPFormationListSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPFormationListSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPFormationList __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPFormationList DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			// Starts from default values, so keys missing from the input leave 0, empty strings
			// and zero-length arrays.
			SimJsonPvPFormationList __result = new SimJsonPvPFormationList();
			
			
			// An ObjectBegin token is skipped, so parsing works whether or not the caller already
			// consumed the opening brace. ObjectEnd or end of input stops the loop. Every other
			// token is taken as a key, and its case reads the value from the tokens that follow.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "res":
						// The value is read as a long and narrowed to int; under the default
						// unchecked cast, values outside int range lose their high bits.
						__result.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						__result.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						__result.stat = (int)__reader.GetToken().GetLong();
						break;
					case "formation":
					{
						// ArrayBegin is skipped and ArrayEnd or end of input closes the array. Any
						// other token is consumed here before the element reader is called, so
						// that reader starts at the token after it. An empty array yields a
						// zero-length result.
						List<SimJsonPvPFormationData> __array = new List<SimJsonPvPFormationData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPFormationDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.formation = __array.ToArray();
						break;
					}
					case "monster":
					{
						List<SimJsonPvPQuestMonsterInfo> __array = new List<SimJsonPvPQuestMonsterInfo>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonPvPQuestMonsterInfoSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.monster = __array.ToArray();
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
					default:
						// Keys with no case are handed, together with this type's name and the
						// reader, to CheckOptionParams instead of being read here.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPFormationList", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPFormationList __data )
		{
			// Scalars are always written. Each array key is only indexed inside its loop, so an
			// empty array writes nothing under that key.
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["res"] = (DRAROTEC.SysJsonData)__data.res;
			__result["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			__result["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			foreach(var item in __data.formation)
			{
				// Each formation element is built as a nested SysJsonData by its own serializer
				// and appended under "formation".
				__result["formation"].Add( SimJsonPvPFormationDataSerializer.SerializeJsonData(item) );
			}
			foreach(var item in __data.monster)
			{
				__result["monster"].Add( SimJsonPvPQuestMonsterInfoSerializer.SerializeJsonData(item) );
			}
			foreach(var item in __data.equipBonus)
			{
				__result["equipBonus"].Add( SimJsonPvPBonusDataSerializer.SerializeJsonData(item) );
			}
			foreach(var item in __data.monsterBonus)
			{
				__result["monsterBonus"].Add( SimJsonPvPBonusDataSerializer.SerializeJsonData(item) );
			}
			return __result;
		}

	}

	public class SimSeqDummyServerPvPFormationList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// The request that created this server, kept from the constructor.
		/// </summary>
		private SimSeqHttpRequestPvPFormationList request_;

		public SimSeqDummyServerPvPFormationList( SimSeqHttpRequestPvPFormationList request )
		{
			request_ = request;
		}

		/// <summary>
		/// Completes at once with a freshly constructed response, so res and stat are 0, msg is
		/// empty and every array is empty.
		/// </summary>
		protected override void cmdEntry()
		{
			var data = new SimJsonPvPFormationList();
			
			Done( data );
		}
	}

	public class SimSeqHttpRequestPvPFormationList : SimSeqHttpRequestBase
	{
		private DRAROTEC.SysCommandRequest request_;

		int __playerId;
		/// <summary>
		/// Only the playerId setter sets this flag. An explicitly assigned 0 is still sent, while
		/// an id that was never assigned is left out of the request.
		/// </summary>
		bool __playerId__set = false;
		public int playerId{ get{ return __playerId; } set{__playerId=value;__playerId__set=true;} }

		public SimSeqHttpRequestPvPFormationList()
		{
		}

		private SimJsonPvPFormationList __jsonResult = null;
		public SimJsonPvPFormationList jsonResult{ get{ return __jsonResult; } }

		override protected string url{ get{ return "/socialsv/game/pvp/PvPFormationList.do"; } }

		override protected void setupField_( DRAROTEC.SysHttpRequest httpRequest)
		{
			// The playerId field is added only after the property has been assigned.
			if(__playerId__set)httpRequest.AddField( "playerId", __playerId.ToString() );
		}
		
		override protected object Deserialize(string __jsonText)
		{
			// Caches the parsed reply so that jsonResult and the GetRes overrides read from it.
			__jsonResult = SimJsonPvPFormationListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			// Two-step sequence: phase 0 starts the dummy server and waits on it; phase 1 collects
			// what it returned.
			switch( phase )
			{
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerPvPFormationList( this ) ) );
				++phase;
				break;

			case 1:
				{
					SimJsonPvPFormationList __pvpformationlist;
					// If the result is not a SimJsonPvPFormationList, the as cast yields null.
					// jsonResult then stays null and the getters below fall back to -1 and an
					// empty message.
					__pvpformationlist = lastRequest.result as SimJsonPvPFormationList;
					__jsonResult = __pvpformationlist;
					Done( __pvpformationlist );
				}
				break;
			}
		}
		
		override protected int GetResCode()
		{
			// -1 means no response has been parsed or received yet.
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

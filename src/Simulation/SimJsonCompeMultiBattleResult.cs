/*
 * Holds the battle result reply, which has a res/msg/stat header plus questResult and compeResult,
 * and maps it to and from JSON. DeserializeJsonReader reads keys from a SysJsonReader and lets the
 * quest and compe result serializers read their nested objects from that same reader.
 * SerializeJsonData writes all five keys in a fixed order.
 */
using System;

namespace Simulation
{
	public class SimJsonCompeMultiBattleResult
	{
		public int res = (int)0;
		public string msg = string.Empty;
		public int stat = (int)0;
		/// <summary>
		/// Both nested results start as new instances, so a reply without these keys still yields
		/// non-null objects.
		/// </summary>
		public SimJsonQuestResultData questResult = new SimJsonQuestResultData();
		public SimJsonCompeResultData compeResult = new SimJsonCompeResultData();
	}

	public class SimJsonCompeMultiBattleResultSerializer
	{
		public static string Serialize(SimJsonCompeMultiBattleResult __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeMultiBattleResult DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeMultiBattleResult __json = new SimJsonCompeMultiBattleResult();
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
					case "res":
						// Narrowed from a long token; out-of-range values wrap.
						__json.res = (int)__reader.GetToken().GetLong() ;
						break;
					case "msg":
						__json.msg = __reader.GetToken().GetString() ;
						break;
					case "stat":
						__json.stat = (int)__reader.GetToken().GetLong() ;
						break;
					case "questResult":
						// The reader is passed on without reading the value token first, so the
						// nested parser sees the object from its start.
						__json.questResult = SimJsonQuestResultDataSerializer.DeserializeJsonReader(__reader) ;
						break;
					case "compeResult":
						__json.compeResult = SimJsonCompeResultDataSerializer.DeserializeJsonReader(__reader) ;
						break;
					default:
						// Other keys go to CheckOptionParams with this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeMultiBattleResult", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeMultiBattleResult __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			__json["res"] = __data.res;
			__json["msg"] = __data.msg;
			__json["stat"] = __data.stat;
			// Both nested results are written as the strings their Serialize methods return.
			__json["questResult"] = SimJsonQuestResultDataSerializer.Serialize(__data.questResult);
			__json["compeResult"] = SimJsonCompeResultDataSerializer.Serialize(__data.compeResult);
			return __json;
		}

	}
}

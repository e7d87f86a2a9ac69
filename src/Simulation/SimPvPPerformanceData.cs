/*
 * Converts a PvP rank-performance record to and from JSON. The record holds a promotion flag, the
 * rank before and after, and a list of multi-reward entries. The deserializer fills a
 * default-valued object from the reader's keys, and the serializer writes the same keys into a
 * SysJsonData dictionary.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// When reward is missing from the input it stays a zero-length array, never null.
	/// </summary>
	public class SimJsonPvPPerformanceData
	{
		public bool				isPromote;
		public int				beforeRank;
		public int				afterRank;
		public SimJsonMultiRewardData[]	reward = new SimJsonMultiRewardData[0];
	}

	public class SimJsonPvPPerformanceDataSerializer
	{
		static private Dictionary<string, int> switchIntegerSim_ = null;

		public SimJsonPvPPerformanceDataSerializer ()
		{
		}

		public static string Serialize( SimJsonPvPPerformanceData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}

		public static SimJsonPvPPerformanceData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{

			SimJsonPvPPerformanceData __result = new SimJsonPvPPerformanceData();
			
			
			// Stops at ObjectEnd or end of input. A leading ObjectBegin is skipped, so the caller
			// may or may not have consumed it.
			while(true)
			{
				DRAROTEC.SysJsonToken __token=__reader.GetToken();
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type==DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type==DRAROTEC.SysJsonToken.Type.End ) break;
				
				switch( __token.GetString() )
				{
					case "isPromote":
						// Read as a boolean token rather than a number.
						__result.isPromote = __reader.GetToken().GetBool();
						break;
					case "reward":
					{
						// The token read in this loop, if it is not an array bracket, is consumed
						// before SimJsonMultiRewardDataSerializer reads the element.
						List<SimJsonMultiRewardData> __array = new List<SimJsonMultiRewardData>();
						while(true)
						{
							DRAROTEC.SysJsonToken __token2=__reader.GetToken();
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token2.type==DRAROTEC.SysJsonToken.Type.End ) break;
							__array.Add( SimJsonMultiRewardDataSerializer.DeserializeJsonReader( __reader ) );
						}
						__result.reward = __array.ToArray();
						break;
					}
					case "beforeRank":
						__result.beforeRank = (int)__reader.GetToken().GetLong();
						break;
					case "afterRank":
						__result.afterRank = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys not handled above go to CheckOptionParams with this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonPvPPerformanceData", __token.GetString(), __reader );
						break;
				}
			}
			
			return __result;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonPvPPerformanceData __data )
		{
			// An empty reward list writes no reward key, because that key is only indexed inside
			// the loop.
			DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
			__result["isPromote"] = (DRAROTEC.SysJsonData)__data.isPromote;
			foreach(var item in __data.reward)
			{
				__result["reward"].Add( (DRAROTEC.SysJsonData)SimJsonMultiRewardDataSerializer.Serialize(item) );
			}
			__result["beforeRank"] = (DRAROTEC.SysJsonData)__data.beforeRank;
			__result["afterRank"] = (DRAROTEC.SysJsonData)__data.afterRank;
			return __result;
		}

	}
}

// JSON_DATA_SOURCE_GENERATOR
using System.Collections.Generic;
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Result of a formation change: status fields res, stat and msg plus the resulting formation
	/// slots, empty until a "formation" key is read.
	/// </summary>
	public class SimJsonPvPChangeFormation
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
		public SimJsonPvPFormationData[] formation = new SimJsonPvPFormationData[0];
		
	}
	
	public class SimJsonPvPChangeFormationSerializer
	{
		public static string Serialize( SimJsonPvPChangeFormation __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Fills a new instance; keys may arrive in any order and absent ones keep their defaults.
		/// </summary>
		public static SimJsonPvPChangeFormation DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPChangeFormation();
			while (true) {
				var token_ = __reader.GetToken();
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "res":
					{
								 						__data.res = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "msg":
					{
								 						__data.msg = __reader.GetToken().GetString();
		
									break;
					}
										case "stat":
					{
								 						__data.stat = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "formation":
					{
								 						var array_ = new List<SimJsonPvPFormationData>();
						while (true) {
							// Each element's opening token is taken here and
							// SimJsonPvPFormationDataSerializer then reads that element's keys up
							// to its ObjectEnd; ArrayEnd or System0 stops the list.
							var token0_ = __reader.GetToken();
							if (token0_.type == SysJsonToken.Type.ArrayBegin) { continue; }
							if (token0_.type == SysJsonToken.Type.ArrayEnd) { break; }
							if (token0_.type == SysJsonToken.Type.System0) { break; }
							array_.Add(SimJsonPvPFormationDataSerializer.DeserializeJsonReader( __reader ));
						}
						// Replaces the default array, so a JSON list of three slots gives a
						// length-3 array and an empty list a length-0 one.
						__data.formation = array_.ToArray();
		
									break;
					}
										
				default:
					// Unrecognized keys go to SysJsonUtil.CheckOptionParams with the type name.
					SysJsonUtil.CheckOptionParams("SimJsonPvPChangeFormation", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Writes res and stat widened to long and msg as text; "formation" is only touched when
		/// the array has elements.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPChangeFormation __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["res"] = (long)__data.res;
								__out["msg"] = __data.msg;
								__out["stat"] = (long)__data.stat;
								{
						int childcnt = __data.formation.Length;
						for (int i = 0; i < childcnt; ++i) {
							__out["formation"].Add(SimJsonPvPFormationDataSerializer.Serialize( __data.formation[i] ));
						}
					}
										return __out;
		}
		
	}
}

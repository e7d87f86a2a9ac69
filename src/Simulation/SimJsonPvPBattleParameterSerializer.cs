// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Result of a PvP battle parameter call; res, stat and msg are the fields the request class
	/// reads back, and battleParameter starts as a fresh object.
	/// </summary>
	public class SimJsonPvPBattleParameter
	{
		public int res = 0;
		public int stat = 0;
		public int cp = 0;
		public string msg = string.Empty;
		public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
		
	}
	
	public class SimJsonPvPBattleParameterSerializer
	{
		public static string Serialize( SimJsonPvPBattleParameter __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Braces and System0 bound the object, keys match in any order, and keys the JSON omits
		/// keep the defaults set by the field initializers.
		/// </summary>
		public static SimJsonPvPBattleParameter DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPBattleParameter();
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
										case "battleParameter":
					{
								 						// The reader reaches the nested deserializer at the
								 						// nested object's opening brace, with no value token
								 						// read here.
								 						__data.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader( __reader );
		
									break;
					}
										case "cp":
					{
								 						__data.cp = (int)__reader.GetToken().GetLong();
		
									break;
					}
										
				default:
					// Keys not listed above are passed with the type name to
					// SysJsonUtil.CheckOptionParams.
					SysJsonUtil.CheckOptionParams("SimJsonPvPBattleParameter", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Writes res, stat and cp widened to long and msg as a string.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPBattleParameter __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["res"] = (long)__data.res;
								__out["msg"] = __data.msg;
								__out["stat"] = (long)__data.stat;
								__out["battleParameter"] = SimJsonBattleParameterDataSerializer.Serialize( __data.battleParameter );
								__out["cp"] = (long)__data.cp;
												return __out;
		}
		
	}
}

// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Reads and writes the four keys ranking, hunterRank, name and badge of
	/// SimJsonPvPBestRivalData.
	/// </summary>
	public class SimJsonPvPBestRivalDataSerializer
	{
		public static string Serialize( SimJsonPvPBestRivalData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Starts from a new instance, so a key the JSON omits keeps whatever value that instance
		/// was created with.
		/// </summary>
		public static SimJsonPvPBestRivalData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPBestRivalData();
			while (true) {
				var token_ = __reader.GetToken();
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "ranking":
					{
								 						// ranking, hunterRank and badge are read as long and
								 						// narrowed to int.
								 						__data.ranking = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "hunterRank":
					{
								 						__data.hunterRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "name":
					{
								 						__data.name = __reader.GetToken().GetString();
		
									break;
					}
										case "badge":
					{
								 						__data.badge = (int)__reader.GetToken().GetLong();
		
									break;
					}
										
				default:
					// Any other key is forwarded to SysJsonUtil.CheckOptionParams with the type
					// name and reader.
					SysJsonUtil.CheckOptionParams("SimJsonPvPBestRivalData", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Produces a dictionary with the same four keys DeserializeJsonReader accepts, ints
		/// widened to long.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPBestRivalData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["ranking"] = (long)__data.ranking;
								__out["hunterRank"] = (long)__data.hunterRank;
								__out["name"] = __data.name;
								__out["badge"] = (long)__data.badge;
												return __out;
		}
		
	}
}

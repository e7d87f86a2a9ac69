// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Bonus entry with one numeric iconId and three text fields; the strings default to empty
	/// rather than null.
	/// </summary>
	public class SimJsonPvPBonusData
	{
		public int iconId = 0;
		public string title = string.Empty;
		public string text = string.Empty;
		public string rate = string.Empty;
		
	}
	
	public class SimJsonPvPBonusDataSerializer
	{
		public static string Serialize( SimJsonPvPBonusData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Loops over key tokens until ObjectEnd or System0; a leading ObjectBegin is skipped, so
		/// callers may pass the reader before or after the brace.
		/// </summary>
		public static SimJsonPvPBonusData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPBonusData();
			while (true) {
				var token_ = __reader.GetToken();
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "iconId":
					{
								 						// iconId comes in as a long and is cast to int.
								 						__data.iconId = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "title":
					{
								 						__data.title = __reader.GetToken().GetString();
		
									break;
					}
										case "text":
					{
								 						__data.text = __reader.GetToken().GetString();
		
									break;
					}
										case "rate":
					{
								 						__data.rate = __reader.GetToken().GetString();
		
									break;
					}
										
				default:
					// Unknown keys are passed to SysJsonUtil.CheckOptionParams with the type name
					// and reader.
					SysJsonUtil.CheckOptionParams("SimJsonPvPBonusData", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Writes iconId as long and the three strings unchanged, giving exactly the keys the
		/// reader above matches.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPBonusData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["iconId"] = (long)__data.iconId;
								__out["title"] = __data.title;
								__out["text"] = __data.text;
								__out["rate"] = __data.rate;
												return __out;
		}
		
	}
}

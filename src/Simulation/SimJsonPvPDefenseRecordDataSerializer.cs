// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// One defense record entry; id and time are long, rivalRank is int, and the remaining four
	/// fields are strings defaulting to empty.
	/// </summary>
	public class SimJsonPvPDefenseRecordData
	{
		public long id = 0;
		public string title = string.Empty;
		public string rivalName = string.Empty;
		public string rate = string.Empty;
		public int rivalRank = 0;
		public long time = 0;
		public string result = string.Empty;
		
	}
	
	public class SimJsonPvPDefenseRecordDataSerializer
	{
		public static string Serialize( SimJsonPvPDefenseRecordData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Reads key/value pairs until ObjectEnd or System0, ignoring a leading ObjectBegin; absent
		/// keys keep their defaults.
		/// </summary>
		public static SimJsonPvPDefenseRecordData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPDefenseRecordData();
			while (true) {
				var token_ = __reader.GetToken();
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "id":
					{
								 						// id is kept as a full long, so values beyond the
								 						// int range survive, unlike in the int fields.
								 						__data.id = __reader.GetToken().GetLong();
		
									break;
					}
										case "title":
					{
								 						__data.title = __reader.GetToken().GetString();
		
									break;
					}
										case "rivalName":
					{
								 						__data.rivalName = __reader.GetToken().GetString();
		
									break;
					}
										case "rate":
					{
								 						__data.rate = __reader.GetToken().GetString();
		
									break;
					}
										case "rivalRank":
					{
								 						// rivalRank is the only value narrowed from long to
								 						// int in this type.
								 						__data.rivalRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "time":
					{
								 						__data.time = __reader.GetToken().GetLong();
		
									break;
					}
										case "result":
					{
								 						__data.result = __reader.GetToken().GetString();
		
									break;
					}
										
				default:
					// Unmatched keys are passed with the type name and reader to
					// SysJsonUtil.CheckOptionParams.
					SysJsonUtil.CheckOptionParams("SimJsonPvPDefenseRecordData", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Writes id and time directly as long, rivalRank widened to long, and the strings as they
		/// are, under the same keys the reader matches.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPDefenseRecordData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["id"] = __data.id;
								__out["title"] = __data.title;
								__out["rivalName"] = __data.rivalName;
								__out["rate"] = __data.rate;
								__out["rivalRank"] = (long)__data.rivalRank;
								__out["time"] = __data.time;
								__out["result"] = __data.result;
												return __out;
		}
		
	}
}

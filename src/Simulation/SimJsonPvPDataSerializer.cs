// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Player PvP status record holding ranks, badges, stamina values and a rate string; every
	/// number is an int except time, which is a long.
	/// </summary>
	public class SimJsonPvPData
	{
		public int hunteRank = 0;
		public int promoteRank = 0;
		public int demoteRank = 0;
		public int rewardCount = 0;
		public int badge = 0;
		public long time = 0;
		public int maxRank = 0;
		public int maxRanking = 0;
		public int maxBadge = 0;
		public int cutBadge = 0;
		public string rate = string.Empty;
		public int stamina = 0;
		public int staminaMax = 0;
		public int staminaStepTime = 0;
		public int staminaNextTime = 0;
		public int rank = 0;
		public int rankRival = 0;
		
	}
	
	public class SimJsonPvPDataSerializer
	{
		public static string Serialize( SimJsonPvPData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Reads one object from the reader, switching on each key token and reading the value from
		/// the token after it; keys may come in any order.
		/// </summary>
		public static SimJsonPvPData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPData();
			while (true) {
				var token_ = __reader.GetToken();
				// ObjectBegin is skipped so the call works whether the reader sits before or after
				// the opening brace; ObjectEnd or System0 ends the loop.
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "hunteRank":
					{
								 						// Most numeric keys are read as long and cast to
								 						// int; in an unchecked context a value such as
								 						// 4294967298 wraps to 2.
								 						__data.hunteRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "promoteRank":
					{
								 						__data.promoteRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "demoteRank":
					{
								 						__data.demoteRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "rewardCount":
					{
								 						__data.rewardCount = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "badge":
					{
								 						__data.badge = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "time":
					{
								 						// time is the one numeric value kept as a full long
								 						// with no cast.
								 						__data.time = __reader.GetToken().GetLong();
		
									break;
					}
										case "maxRank":
					{
								 						__data.maxRank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "maxRanking":
					{
								 						__data.maxRanking = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "maxBadge":
					{
								 						__data.maxBadge = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "cutBadge":
					{
								 						__data.cutBadge = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "rate":
					{
								 						// rate is stored as a string, not parsed into a
								 						// number.
								 						__data.rate = __reader.GetToken().GetString();
		
									break;
					}
										case "stamina":
					{
								 						__data.stamina = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "staminaMax":
					{
								 						__data.staminaMax = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "staminaStepTime":
					{
								 						__data.staminaStepTime = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "staminaNextTime":
					{
								 						// staminaNextTime and staminaStepTime are ints here,
								 						// unlike time, so they go through the same narrowing
								 						// cast.
								 						__data.staminaNextTime = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "rank":
					{
								 						__data.rank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "rankRival":
					{
								 						__data.rankRival = (int)__reader.GetToken().GetLong();
		
									break;
					}
										
				default:
					// Keys outside the seventeen above are passed, with the type name and reader,
					// to SysJsonUtil.CheckOptionParams.
					SysJsonUtil.CheckOptionParams("SimJsonPvPData", token_.GetString(), __reader);
					break;
				}
			}
			// Keys absent from the JSON leave the field at 0 or an empty string.
			return __data;
		}
		
		/// <summary>
		/// Writes all seventeen fields under the same keys the reader matches, widening each int to
		/// long so every number goes out as a long.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["hunteRank"] = (long)__data.hunteRank;
								__out["promoteRank"] = (long)__data.promoteRank;
								__out["demoteRank"] = (long)__data.demoteRank;
								__out["rewardCount"] = (long)__data.rewardCount;
								__out["badge"] = (long)__data.badge;
								// time is already a long and is written without a cast.
								__out["time"] = __data.time;
								__out["maxRank"] = (long)__data.maxRank;
								__out["maxRanking"] = (long)__data.maxRanking;
								__out["maxBadge"] = (long)__data.maxBadge;
								__out["cutBadge"] = (long)__data.cutBadge;
								__out["rate"] = __data.rate;
								__out["stamina"] = (long)__data.stamina;
								__out["staminaMax"] = (long)__data.staminaMax;
								__out["staminaStepTime"] = (long)__data.staminaStepTime;
								__out["staminaNextTime"] = (long)__data.staminaNextTime;
								__out["rank"] = (long)__data.rank;
								__out["rankRival"] = (long)__data.rankRival;
												return __out;
		}
		
	}
}

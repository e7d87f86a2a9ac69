// JSON_DATA_SOURCE_GENERATOR
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// One monster slot of a PvP formation: breed data plus the three ints position, positionOrder
	/// and monsterId; breed starts as a fresh object, never null.
	/// </summary>
	public class SimJsonPvPFormationData
	{
		public SimJsonBreedMonsterData breed = new SimJsonBreedMonsterData();
		public int position = 0;
		public int positionOrder = 0;
		public int monsterId = 0;
		
	}
	
	public class SimJsonPvPFormationDataSerializer
	{
		public static string Serialize( SimJsonPvPFormationData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Reads keys until ObjectEnd or System0; inside a formation array the caller has already
		/// taken this element's opening token.
		/// </summary>
		public static SimJsonPvPFormationData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPFormationData();
			while (true) {
				var token_ = __reader.GetToken();
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "breed":
					{
								 						// The reader is handed to
								 						// SimJsonBreedMonsterDataSerializer without a value
								 						// token being read here, so that call starts at the
								 						// nested object's opening brace.
								 						__data.breed = SimJsonBreedMonsterDataSerializer.DeserializeJsonReader( __reader );
		
									break;
					}
										case "position":
					{
								 						// Numbers arrive as long and are cast to int.
								 						__data.position = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "positionOrder":
					{
								 						__data.positionOrder = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "monsterId":
					{
								 						__data.monsterId = (int)__reader.GetToken().GetLong();
		
									break;
					}
										
				default:
					// Other keys go to SysJsonUtil.CheckOptionParams with the type name.
					SysJsonUtil.CheckOptionParams("SimJsonPvPFormationData", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Builds breed as a nested dictionary via SerializeJsonData and writes the three ints
		/// widened to long.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPFormationData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["breed"] = SimJsonBreedMonsterDataSerializer.SerializeJsonData( __data.breed );
								__out["position"] = (long)__data.position;
								__out["positionOrder"] = (long)__data.positionOrder;
								__out["monsterId"] = (long)__data.monsterId;
												return __out;
		}
		
	}
}

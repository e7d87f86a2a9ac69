/*
 * Converts SimJsonGvGQuestMonsterData to and from JSON. SimJsonGvGQuestMonsterInfoSerializer calls
 * it for each discover element, with the shared reader already past that element's opening token.
 */
namespace Simulation {
	public class SimJsonGvGQuestMonsterDataSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestMonsterData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Reads key/value pairs until ObjectEnd or EMPTY. monsterId and lv are narrowed from long
		/// to int, but time keeps the full long.
		/// </summary>
		public static Simulation.SimJsonGvGQuestMonsterData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestMonsterData ___data = new Simulation.SimJsonGvGQuestMonsterData();
			while( true ) {
				DRAROTEC.SysJsonToken ___token = __reader.GetToken();
				if( ___token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) {
					continue;
				}
				if( ___token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) {
					break;
				}
				if( ___token.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
					break;
				}
				switch ( ___token.GetString() ) {
					case "monsterId":
						___data.monsterId = (int)__reader.GetToken().GetLong();
						break;
					case "lv":
						___data.lv = (int)__reader.GetToken().GetLong();
						break;
					case "hunter":
						___data.hunter = __reader.GetToken().GetString();
						break;
					case "time":
						___data.time = __reader.GetToken().GetLong();
						break;
					default:
						// Unknown keys go to CheckOptionParams with the reader; no value token is
						// read for them here.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestMonsterData" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestMonsterData __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			// A null data argument throws NullReferenceException at the first field access.
			___root["monsterId"] = (DRAROTEC.SysJsonData)__data.monsterId;
			___root["lv"] = (DRAROTEC.SysJsonData)__data.lv;
			___root["hunter"] = (DRAROTEC.SysJsonData)__data.hunter;
			___root["time"] = (DRAROTEC.SysJsonData)__data.time;
			return ___root;
		}
	}

}

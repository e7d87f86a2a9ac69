/*
 * Converts SimJsonGvGQuestResultScore to and from JSON. SimJsonGvGQuestResultDataSerializer uses
 * it for both its normal and bonus arrays.
 */
namespace Simulation {
	public class SimJsonGvGQuestResultScoreSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestResultScore __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Reads key/value pairs until ObjectEnd or EMPTY. The cases are not in the class's field
		/// order, which does not matter because keys are matched by name, not position.
		/// </summary>
		public static Simulation.SimJsonGvGQuestResultScore DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestResultScore ___data = new Simulation.SimJsonGvGQuestResultScore();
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
					case "name":
						___data.name = __reader.GetToken().GetString();
						break;
					case "param":
						___data.param = __reader.GetToken().GetString();
						break;
					case "score":
						// score and iconId are narrowed from long to int, so 4294967297 becomes 1.
						___data.score = (int)__reader.GetToken().GetLong();
						break;
					case "iconId":
						___data.iconId = (int)__reader.GetToken().GetLong();
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestResultScore" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestResultScore __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			// A null data argument throws NullReferenceException at the first field access.
			___root["name"] = (DRAROTEC.SysJsonData)__data.name;
			___root["param"] = (DRAROTEC.SysJsonData)__data.param;
			___root["score"] = (DRAROTEC.SysJsonData)__data.score;
			___root["iconId"] = (DRAROTEC.SysJsonData)__data.iconId;
			return ___root;
		}
	}

}

/*
 * Converts SimJsonGvGQuestResultBonus, a name and a rate, to and from JSON.
 * SimJsonGvGQuestResultDataSerializer uses it for each element of its rate array.
 */
namespace Simulation {
	public class SimJsonGvGQuestResultBonusSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestResultBonus __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Reads key/value pairs until ObjectEnd or EMPTY. rate is read as a double and narrowed to
		/// float, so 1.1 is stored as the nearest float.
		/// </summary>
		public static Simulation.SimJsonGvGQuestResultBonus DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestResultBonus ___data = new Simulation.SimJsonGvGQuestResultBonus();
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
					case "rate":
						___data.rate = (float)__reader.GetToken().GetDouble();
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestResultBonus" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestResultBonus __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			// A null data argument throws NullReferenceException here.
			___root["name"] = (DRAROTEC.SysJsonData)__data.name;
			___root["rate"] = (DRAROTEC.SysJsonData)__data.rate;
			return ___root;
		}
	}

}

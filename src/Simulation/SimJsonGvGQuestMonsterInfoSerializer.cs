/*
 * Converts SimJsonGvGQuestMonsterInfo to and from JSON, and SimJsonGvGQuestDataSerializer calls it
 * for each monster element. It hands the discover list to SimJsonGvGQuestMonsterDataSerializer, so
 * one SysJsonReader runs through three levels of nesting while reading.
 */
namespace Simulation {
	public class SimJsonGvGQuestMonsterInfoSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestMonsterInfo __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// attackRate and hpRate are read with GetString, not as numbers, so they keep the text the
		/// JSON holds.
		/// </summary>
		public static Simulation.SimJsonGvGQuestMonsterInfo DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestMonsterInfo ___data = new Simulation.SimJsonGvGQuestMonsterInfo();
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
					case "num":
						___data.num = (int)__reader.GetToken().GetLong();
						break;
					case "discover":
						// The discover loop consumes each element's opening token before the
						// nested call. A repeated discover key replaces the array rather than
						// appending, and [] gives an empty one.
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestMonsterData> ___discover = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestMonsterData>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_discover = __reader.GetToken();
							if( ___token_discover.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_discover.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_discover.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___discover.Add( Simulation.SimJsonGvGQuestMonsterDataSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.discover = ___discover.ToArray();
						break;
					case "wave":
						___data.wave = (int)__reader.GetToken().GetLong();
						break;
					case "attackRate":
						___data.attackRate = __reader.GetToken().GetString();
						break;
					case "hpRate":
						___data.hpRate = __reader.GetToken().GetString();
						break;
					case "limit":
						___data.limit = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys with no case go to CheckOptionParams; this method does not read
						// their value token.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestMonsterInfo" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestMonsterInfo __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			___root["num"] = (DRAROTEC.SysJsonData)__data.num;
			// Each discover entry is written as its Serialize text converted to SysJsonData; an
			// empty discover array writes nothing under that key.
			foreach( Simulation.SimJsonGvGQuestMonsterData vv in __data.discover ) {
				___root["discover"].Add( (DRAROTEC.SysJsonData)Simulation.SimJsonGvGQuestMonsterDataSerializer.Serialize( vv ) );
			}
			___root["wave"] = (DRAROTEC.SysJsonData)__data.wave;
			___root["attackRate"] = (DRAROTEC.SysJsonData)__data.attackRate;
			___root["hpRate"] = (DRAROTEC.SysJsonData)__data.hpRate;
			___root["limit"] = (DRAROTEC.SysJsonData)__data.limit;
			return ___root;
		}
	}

}

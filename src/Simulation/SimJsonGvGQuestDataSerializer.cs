/*
 * Converts SimJsonGvGQuestData to and from JSON and hands monster entries to
 * SimJsonGvGQuestMonsterInfoSerializer. Reading walks one shared SysJsonReader through the quest
 * object and into each nested monster object. Writing builds a SysJsonData dictionary, and
 * Serialize returns that dictionary as text.
 */
namespace Simulation {
	public class SimJsonGvGQuestDataSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// ObjectBegin is skipped, ObjectEnd or EMPTY stops the loop, and each case reads exactly
		/// one value token. Fields whose keys never appear keep their defaults, such as the empty
		/// monster array.
		/// </summary>
		public static Simulation.SimJsonGvGQuestData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestData ___data = new Simulation.SimJsonGvGQuestData();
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
					case "questId":
						___data.questId = (int)__reader.GetToken().GetLong();
						break;
					case "gp":
						___data.gp = (int)__reader.GetToken().GetLong();
						break;
					case "rate":
						// rate arrives as a double and is narrowed to float, so 0.1 is stored as
						// the nearest float value.
						___data.rate = (float)__reader.GetToken().GetDouble();
						break;
					case "clear":
						___data.clear = (int)__reader.GetToken().GetLong();
						break;
					case "monster":
						// The element's opening token is consumed here, so each nested
						// DeserializeJsonReader call starts at that monster's first key; [] yields
						// an empty array.
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestMonsterInfo> ___monster = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestMonsterInfo>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_monster = __reader.GetToken();
							if( ___token_monster.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_monster.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_monster.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___monster.Add( Simulation.SimJsonGvGQuestMonsterInfoSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.monster = ___monster.ToArray();
						break;
					case "wave":
						___data.wave = (int)__reader.GetToken().GetLong();
						break;
					case "monsterId":
						___data.monsterId = (int)__reader.GetToken().GetLong();
						break;
					case "limit":
						___data.limit = (int)__reader.GetToken().GetLong();
						break;
					case "open":
						// open and isLimitedContinue are read with GetBool, while clear stays an
						// int read through GetLong.
						___data.open = __reader.GetToken().GetBool();
						break;
					case "isLimitedContinue":
						___data.isLimitedContinue = __reader.GetToken().GetBool();
						break;
					case "continuableNum":
						___data.continuableNum = (int)__reader.GetToken().GetLong();
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestData" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestData __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			___root["questId"] = (DRAROTEC.SysJsonData)__data.questId;
			___root["gp"] = (DRAROTEC.SysJsonData)__data.gp;
			___root["rate"] = (DRAROTEC.SysJsonData)__data.rate;
			___root["clear"] = (DRAROTEC.SysJsonData)__data.clear;
			foreach( Simulation.SimJsonGvGQuestMonsterInfo vv in __data.monster ) {
				// Each monster is rendered to JSON text by the element serializer's Serialize, and
				// that string is converted to SysJsonData before it is added. An empty monster
				// array writes nothing under the monster key.
				___root["monster"].Add( (DRAROTEC.SysJsonData)Simulation.SimJsonGvGQuestMonsterInfoSerializer.Serialize( vv ) );
			}
			___root["wave"] = (DRAROTEC.SysJsonData)__data.wave;
			___root["monsterId"] = (DRAROTEC.SysJsonData)__data.monsterId;
			___root["limit"] = (DRAROTEC.SysJsonData)__data.limit;
			___root["open"] = (DRAROTEC.SysJsonData)__data.open;
			___root["isLimitedContinue"] = (DRAROTEC.SysJsonData)__data.isLimitedContinue;
			___root["continuableNum"] = (DRAROTEC.SysJsonData)__data.continuableNum;
			return ___root;
		}
	}

}

/*
 * Converts SimJsonGvGQuestList to and from JSON. One SysJsonReader drives the reading, and the
 * quest and regulation element serializers advance it in turn. Damage values are read inline as
 * plain numbers. SimSeqHttpRequestGvGQuestList feeds response text through DeserializeJsonReader,
 * and SerializeJsonData builds the matching SysJsonData tree.
 */
namespace Simulation {
	public class SimJsonGvGQuestListSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestList __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Reads keys and values in pairs until ObjectEnd or EMPTY. The res, msg and stat fields
		/// feed the request class's status getters; when those keys are missing they keep 0, an
		/// empty msg and 0.
		/// </summary>
		public static Simulation.SimJsonGvGQuestList DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestList ___data = new Simulation.SimJsonGvGQuestList();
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
					case "res":
						___data.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						___data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						___data.stat = (int)__reader.GetToken().GetLong();
						break;
					case "quest":
						// Each array loop consumes the element's opening token itself, so the
						// nested reader starts at that element's first key; ArrayEnd or EMPTY
						// closes the array.
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestData> ___quest = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestData>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_quest = __reader.GetToken();
							if( ___token_quest.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_quest.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_quest.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___quest.Add( Simulation.SimJsonGvGQuestDataSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.quest = ___quest.ToArray();
						break;
					case "regulation":
						System.Collections.Generic.List<Simulation.SimJsonGvGRegulationData> ___regulation = new System.Collections.Generic.List<Simulation.SimJsonGvGRegulationData>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_regulation = __reader.GetToken();
							if( ___token_regulation.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_regulation.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_regulation.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___regulation.Add( Simulation.SimJsonGvGRegulationDataSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.regulation = ___regulation.ToArray();
						break;
					case "damage":
						// Unlike the object arrays, each token in damage is the value itself.
						// GetLong is called on that same token and the result narrowed to int, so
						// [120, 4294967297] gives {120, 1}.
						System.Collections.Generic.List<int> ___damage = new System.Collections.Generic.List<int>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_damage = __reader.GetToken();
							if( ___token_damage.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_damage.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_damage.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___damage.Add( (int)___token_damage.GetLong() );
						}
						___data.damage = ___damage.ToArray();
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestList" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestList __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			___root["res"] = (DRAROTEC.SysJsonData)__data.res;
			___root["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			___root["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			// Quest and regulation elements are added as their Serialize text converted to
			// SysJsonData; empty arrays write nothing under their keys.
			foreach( Simulation.SimJsonGvGQuestData vv in __data.quest ) {
				___root["quest"].Add( (DRAROTEC.SysJsonData)Simulation.SimJsonGvGQuestDataSerializer.Serialize( vv ) );
			}
			foreach( Simulation.SimJsonGvGRegulationData vv in __data.regulation ) {
				___root["regulation"].Add( (DRAROTEC.SysJsonData)Simulation.SimJsonGvGRegulationDataSerializer.Serialize( vv ) );
			}
			foreach( int vv in __data.damage ) {
				// Each damage int is widened to long before the conversion to SysJsonData.
				___root["damage"].Add( (DRAROTEC.SysJsonData)(long)vv );
			}
			return ___root;
		}
	}

}

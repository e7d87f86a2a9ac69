/*
 * Converts SimJsonGvGQuestResultData to and from JSON. The normal and bonus arrays share
 * SimJsonGvGQuestResultScoreSerializer, and the rate array uses
 * SimJsonGvGQuestResultBonusSerializer. All of them read from the one SysJsonReader passed in, so
 * each nested call must stop exactly at its object's end for the outer loop to see the next key.
 * Writing builds a SysJsonData dictionary with these arrays nested as trees.
 */
namespace Simulation {
	public class SimJsonGvGQuestResultDataSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGQuestResultData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Reads a key token, then its value, until ObjectEnd or EMPTY. Fields whose keys are
		/// absent keep their defaults, such as the empty arrays and the empty rewardMessage.
		/// </summary>
		public static Simulation.SimJsonGvGQuestResultData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGQuestResultData ___data = new Simulation.SimJsonGvGQuestResultData();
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
					case "playerScore":
						___data.playerScore = (int)__reader.GetToken().GetLong();
						break;
					case "normal":
						// normal and bonus parse with the same element serializer, and only the
						// key decides which array an element lands in. Each loop consumes the
						// element's opening token before the nested call, and [] yields an empty
						// array.
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultScore> ___normal = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultScore>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_normal = __reader.GetToken();
							if( ___token_normal.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_normal.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_normal.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___normal.Add( Simulation.SimJsonGvGQuestResultScoreSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.normal = ___normal.ToArray();
						break;
					case "bonus":
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultScore> ___bonus = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultScore>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_bonus = __reader.GetToken();
							if( ___token_bonus.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_bonus.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_bonus.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___bonus.Add( Simulation.SimJsonGvGQuestResultScoreSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.bonus = ___bonus.ToArray();
						break;
					case "subtotal":
						___data.subtotal = (int)__reader.GetToken().GetLong();
						break;
					case "rate":
						// Here the JSON key rate holds an array of bonus objects, unlike heatRate,
						// which is a single number.
						System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultBonus> ___rate = new System.Collections.Generic.List<Simulation.SimJsonGvGQuestResultBonus>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_rate = __reader.GetToken();
							if( ___token_rate.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_rate.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_rate.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___rate.Add( Simulation.SimJsonGvGQuestResultBonusSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.rate = ___rate.ToArray();
						break;
					case "wave":
						___data.wave = (int)__reader.GetToken().GetLong();
						break;
					case "heat":
						// heat is narrowed to int, while heatRate is narrowed from double to
						// float: 1.5 is kept exactly, but 1.1 only approximately.
						___data.heat = (int)__reader.GetToken().GetLong();
						break;
					case "heatRate":
						___data.heatRate = (float)__reader.GetToken().GetDouble();
						break;
					case "rewardMessage":
						___data.rewardMessage = __reader.GetToken().GetString();
						break;
					case "questType":
						___data.questType = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys with no case go to CheckOptionParams; no value token is read for
						// them in this method.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGQuestResultData" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGQuestResultData __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			// A null data argument throws NullReferenceException here, and a null normal, bonus or
			// rate array throws in its foreach.
			___root["questId"] = (DRAROTEC.SysJsonData)__data.questId;
			___root["playerScore"] = (DRAROTEC.SysJsonData)__data.playerScore;
			// Array elements are added as nested objects.
			foreach( Simulation.SimJsonGvGQuestResultScore vv in __data.normal ) {
				___root["normal"].Add( Simulation.SimJsonGvGQuestResultScoreSerializer.SerializeJsonData( vv ) );
			}
			foreach( Simulation.SimJsonGvGQuestResultScore vv in __data.bonus ) {
				___root["bonus"].Add( Simulation.SimJsonGvGQuestResultScoreSerializer.SerializeJsonData( vv ) );
			}
			___root["subtotal"] = (DRAROTEC.SysJsonData)__data.subtotal;
			// Bonus rates are written the same way; with an empty array the rate key is never
			// touched.
			foreach( Simulation.SimJsonGvGQuestResultBonus vv in __data.rate ) {
				___root["rate"].Add( Simulation.SimJsonGvGQuestResultBonusSerializer.SerializeJsonData( vv ) );
			}
			___root["wave"] = (DRAROTEC.SysJsonData)__data.wave;
			___root["heat"] = (DRAROTEC.SysJsonData)__data.heat;
			___root["heatRate"] = (DRAROTEC.SysJsonData)__data.heatRate;
			___root["rewardMessage"] = (DRAROTEC.SysJsonData)__data.rewardMessage;
			___root["questType"] = (DRAROTEC.SysJsonData)__data.questType;
			return ___root;
		}
	}

}

/*
 * Converts SimJsonGvGOpenData to and from JSON with the DRAROTEC JSON types. DeserializeJsonReader
 * pulls tokens from a SysJsonReader one key at a time and reads the next token as that key's
 * value. It hands each log entry to SimJsonGvGLogDataSerializer on the same reader, so every
 * nested call advances the shared reader position. SerializeJsonData builds a SysJsonData
 * dictionary tree, using the same element serializer for log entries, and Serialize renders that
 * tree to a string.
 */
namespace Simulation {
	public class SimJsonGvGOpenDataSerializer {
		private static System.Collections.Generic.Dictionary<string, int> __keyValues = null;
	
		public static string Serialize( Simulation.SimJsonGvGOpenData __data )
		{
			return SerializeJsonData( __data ).ToString( true, true );
		}
	
	
		/// <summary>
		/// Each token that is not ObjectBegin is taken as a key, and its value is read with one
		/// more GetToken, so every case must consume exactly its own value or later keys shift. The
		/// loop ends at ObjectEnd or at an EMPTY token, so truncated input returns the fields read
		/// so far. Keys may come in any order, and a repeated key overwrites the earlier value.
		/// </summary>
		public static Simulation.SimJsonGvGOpenData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			Simulation.SimJsonGvGOpenData ___data = new Simulation.SimJsonGvGOpenData();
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
					case "heatRate":
						// Numbers are read as long and narrowed by the (int) cast, which in the
						// default unchecked context keeps the low 32 bits: 4294967297 becomes 1.
						___data.heatRate = (int)__reader.GetToken().GetLong();
						break;
					case "heatRateMax":
						___data.heatRateMax = (int)__reader.GetToken().GetLong();
						break;
					case "heatTime":
						___data.heatTime = (int)__reader.GetToken().GetLong();
						break;
					case "constHeatTime":
						___data.constHeatTime = (int)__reader.GetToken().GetLong();
						break;
					case "title":
						___data.title = __reader.GetToken().GetString();
						break;
					case "startTime":
						// startTime and endTime stay long, so no narrowing happens for them.
						___data.startTime = __reader.GetToken().GetLong();
						break;
					case "endTime":
						___data.endTime = __reader.GetToken().GetLong();
						break;
					case "rank":
						___data.rank = __reader.GetToken().GetString();
						break;
					case "guildScore":
						___data.guildScore = (int)__reader.GetToken().GetLong();
						break;
					case "rating":
						___data.rating = (int)__reader.GetToken().GetLong();
						break;
					case "rivalScore":
						___data.rivalScore = (int)__reader.GetToken().GetLong();
						break;
					case "rivalName":
						___data.rivalName = __reader.GetToken().GetString();
						break;
					case "rivalRating":
						___data.rivalRating = (int)__reader.GetToken().GetLong();
						break;
					case "playerScore":
						___data.playerScore = (int)__reader.GetToken().GetLong();
						break;
					case "gp":
						___data.gp = (int)__reader.GetToken().GetLong();
						break;
					case "maxGp":
						___data.maxGp = (int)__reader.GetToken().GetLong();
						break;
					case "log":
						// This loop consumes each element's opening token before the nested call,
						// so the nested reader begins at the element's first key. An empty []
						// gives a zero-length array, and a repeated log key replaces the earlier
						// array instead of appending to it.
						System.Collections.Generic.List<Simulation.SimJsonGvGLogData> ___log = new System.Collections.Generic.List<Simulation.SimJsonGvGLogData>();
						while( true ) {
							DRAROTEC.SysJsonToken ___token_log = __reader.GetToken();
							if( ___token_log.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) {
								continue;
							}
							if( ___token_log.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) {
								break;
							}
							if( ___token_log.type == DRAROTEC.SysJsonToken.Type.EMPTY ) {
								break;
							}
							___log.Add( Simulation.SimJsonGvGLogDataSerializer.DeserializeJsonReader( __reader ) );
						}
						___data.log = ___log.ToArray();
						break;
					case "limit":
						___data.limit = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys with no case go to CheckOptionParams together with the reader; this
						// method reads no value token for them.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGvGOpenData" , ___token.GetString(), __reader );
						break;
				}
			}
			return ___data;
		}
	
		public static DRAROTEC.SysJsonData SerializeJsonData( Simulation.SimJsonGvGOpenData __data )
		{
			DRAROTEC.SysJsonData ___root = DRAROTEC.SysJsonData.CreateDictionary();
	
			// A null data argument throws NullReferenceException here, and a null log array throws
			// in the foreach below.
			___root["heatRate"] = (DRAROTEC.SysJsonData)__data.heatRate;
			___root["heatRateMax"] = (DRAROTEC.SysJsonData)__data.heatRateMax;
			___root["heatTime"] = (DRAROTEC.SysJsonData)__data.heatTime;
			___root["constHeatTime"] = (DRAROTEC.SysJsonData)__data.constHeatTime;
			___root["title"] = (DRAROTEC.SysJsonData)__data.title;
			___root["startTime"] = (DRAROTEC.SysJsonData)__data.startTime;
			___root["endTime"] = (DRAROTEC.SysJsonData)__data.endTime;
			___root["rank"] = (DRAROTEC.SysJsonData)__data.rank;
			___root["guildScore"] = (DRAROTEC.SysJsonData)__data.guildScore;
			___root["rating"] = (DRAROTEC.SysJsonData)__data.rating;
			___root["rivalScore"] = (DRAROTEC.SysJsonData)__data.rivalScore;
			___root["rivalName"] = (DRAROTEC.SysJsonData)__data.rivalName;
			___root["rivalRating"] = (DRAROTEC.SysJsonData)__data.rivalRating;
			___root["playerScore"] = (DRAROTEC.SysJsonData)__data.playerScore;
			___root["gp"] = (DRAROTEC.SysJsonData)__data.gp;
			___root["maxGp"] = (DRAROTEC.SysJsonData)__data.maxGp;
			// With an empty log array the loop body never runs, so nothing is written under the
			// log key.
			foreach( Simulation.SimJsonGvGLogData vv in __data.log ) {
				// Each entry is added as a nested tree.
				___root["log"].Add( Simulation.SimJsonGvGLogDataSerializer.SerializeJsonData( vv ) );
			}
			___root["limit"] = (DRAROTEC.SysJsonData)__data.limit;
			return ___root;
		}
	}

}

/*
 * Converts tutorial deck data between the object form and DRAROTEC JSON. The data is a nested
 * SimJsonDeckData plus two strings. The deck part is delegated to SimJsonDeckDataSerializer in
 * both directions, with the shared reader passed on when reading. The string fields are copied
 * from the single token that follows their key. Keys that are missing leave a fresh empty deck and
 * empty strings.
 */
namespace Simulation
{

public class SimJsonTutorialDeckData
{
	public SimJsonDeckData deckData = new SimJsonDeckData();
	public string feature = string.Empty;
	public string spAttck = string.Empty;
}

public class SimJsonTutorialDeckDataSerializer {
	
	public static string Serialize(SimJsonTutorialDeckData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTutorialDeckData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTutorialDeckData();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTutorialDeckData __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["deckData"] = SimJsonDeckDataSerializer.Serialize(__data.deckData);
		dictionary["feature"] = (__data.feature);
		dictionary["spAttck"] = (__data.spAttck);

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTutorialDeckData __data, DRAROTEC.SysJsonReader __reader)
	{
		
		while(true) {
			var jt = __reader.GetToken();
			
			// A key is consumed on every pass, and ObjectEnd or EOF ends the object.
			if (jt.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (jt.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			if (jt.type == DRAROTEC.SysJsonToken.Type.EOF) {
				break;
			}			
			switch( jt.GetString() ) {
				case "deckData":
				{				
					// The nested parser advances the same reader, and the next pass of this loop
					// reads whatever token that parser leaves next.
					__data.deckData = SimJsonDeckDataSerializer.DeserializeJsonReader(__reader);

					break;
				}						
				case "feature":
				{
					__data.feature = __reader.GetToken().GetString();
					break;
				}						
				case "spAttck":
				{
					// The key is matched exactly as spAttck, so any other spelling falls through
					// to the default case.
					__data.spAttck = __reader.GetToken().GetString();
					break;
				}							
				default:
				{
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTutorialDeckData", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

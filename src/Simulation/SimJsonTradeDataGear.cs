/*
 * Converts a trade entry that carries gear between the object form and the DRAROTEC JSON types.
 * Serializing builds a dictionary of the four fields and hands the nested gear to
 * SimJsonGearDataSerializer. Deserializing walks the tokens of a SysJsonReader, reading a key and
 * then taking the value from the following token or tokens. Keys missing from the input keep the
 * class defaults, which are zero and a fresh empty gear object.
 */
namespace Simulation
{

public class SimJsonTradeDataGear
{
	public int tradeId = new int();
	public int medal = new int();
	public int cell = new int();
	public SimJsonGearData gear = new SimJsonGearData();
}

public class SimJsonTradeDataGearSerializer {
	
	public static string Serialize(SimJsonTradeDataGear __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTradeDataGear DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTradeDataGear();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTradeDataGear __data)
	{	
		
		// Same conventions as SimJsonTradeData: ints written as long, nested gear written as a
		// JSON object.
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["tradeId"] = ((long)__data.tradeId);
		dictionary["medal"] = ((long)__data.medal);
		dictionary["cell"] = ((long)__data.cell);
		dictionary["gear"] = SimJsonGearDataSerializer.SerializeJsonData(__data.gear);

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTradeDataGear __data, DRAROTEC.SysJsonReader __reader)
	{
		
		// Each pass reads one key token. ObjectBegin is skipped, and ObjectEnd or EOF ends the
		// loop, so input that stops early returns a partly filled object.
		while(true) {
			var jt = __reader.GetToken();
			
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
				case "tradeId":
				{
					// The value is read as a long and narrowed with an int cast; in C#'s default
					// unchecked context 4294967297 would become 1.
					__data.tradeId = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "medal":
				{
					__data.medal = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "cell":
				{
					__data.cell = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "gear":
				{				
					// The same reader is passed on, so the gear parser advances it and this loop
					// continues from wherever that call stops.
					__data.gear = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);

					break;
				}						
				default:
				{
					// Unrecognized keys are passed to CheckOptionParams along with the type name,
					// and that call decides what happens to their values.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTradeDataGear", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

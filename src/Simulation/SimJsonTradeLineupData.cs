/*
 * Converts a trade lineup, made of an id plus an array of trades, between the object form and
 * DRAROTEC JSON. On write, each trade element is passed to SimJsonTradeDataSerializer. On read, a
 * key loop dispatches on names, and the trade key runs an inner array loop that parses one
 * SimJsonTradeData per element from the shared reader. Fields whose keys are absent keep their
 * defaults, which are 0 and an empty array.
 */
namespace Simulation
{

public class SimJsonTradeLineupData
{
	public int lineupId = new int();
	public SimJsonTradeData[] trade = new SimJsonTradeData[0];
}

public class SimJsonTradeLineupDataSerializer {
	
	public static string Serialize(SimJsonTradeLineupData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTradeLineupData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTradeLineupData();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTradeLineupData __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["lineupId"] = ((long)__data.lineupId);
		// Elements are added in array order, and an empty trade array never calls Add.
		foreach( var _member in __data.trade) {		
			dictionary["trade"].Add(SimJsonTradeDataSerializer.Serialize(_member));
		}

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTradeLineupData __data, DRAROTEC.SysJsonReader __reader)
	{
		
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
				case "lineupId":
				{
					// This is an int cast of a long, so in the default unchecked context a value
					// above int.MaxValue wraps around.
					__data.lineupId = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "trade":
				{				
					// Elements are collected in a list, and the field is then replaced as a whole.
					// An empty JSON array therefore yields a zero-length array rather than keeping
					// the earlier contents.
					var list = new System.Collections.Generic.List<SimJsonTradeData>();
					while(true) {
						// This consumes one token per pass, skipping ArrayBegin and stopping at
						// ArrayEnd or EOF. Any other token, normally an element's opening brace,
						// is used up here, and the element parser then reads that element's keys.
						var _jt = __reader.GetToken();
						if (_jt.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if (_jt.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if (_jt.type == DRAROTEC.SysJsonToken.Type.EOF) {
							break;
						}
						list.Add(SimJsonTradeDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.trade = list.ToArray();

					break;
				}							
				default:
				{
					// Keys that are not known here go to CheckOptionParams, along with this type's
					// name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTradeLineupData", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

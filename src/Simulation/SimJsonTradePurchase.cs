/*
 * Converts a trade purchase response, made of a result code, a message and a status, between the
 * object form and DRAROTEC JSON. Both integers are written as long and read back through an int
 * cast. The reader loop matches keys until ObjectEnd or EOF, and any field it never sees keeps its
 * default of 0 or the empty string.
 */
namespace Simulation
{

public class SimJsonTradePurchase
{
	public int res = new int();
	public string msg = string.Empty;
	public int stat = new int();
}

public class SimJsonTradePurchaseSerializer {
	
	public static string Serialize(SimJsonTradePurchase __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTradePurchase DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTradePurchase();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTradePurchase __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["res"] = ((long)__data.res);
		dictionary["msg"] = (__data.msg);
		dictionary["stat"] = ((long)__data.stat);

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTradePurchase __data, DRAROTEC.SysJsonReader __reader)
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
			// The key token's string selects the field, and the very next token holds its value.
			switch( jt.GetString() ) {
				case "res":
				{
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "msg":
				{
					// A msg key replaces the empty-string default with the value token's string.
					__data.msg = __reader.GetToken().GetString();
					break;
				}						
				case "stat":
				{
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				}							
				default:
				{
					// Other keys are handed to CheckOptionParams with the type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTradePurchase", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

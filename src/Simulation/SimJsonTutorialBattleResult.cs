/*
 * Converts a tutorial battle result response between the object form and DRAROTEC JSON. It holds a
 * result code, a message, a status and the next tutorial id. All the integers are written as long
 * and read back with an int cast. The reader loop assigns each known key from the token after it,
 * and ends at ObjectEnd or EOF. If nextTutorialId never appears in the input, it stays 0.
 */
namespace Simulation
{

public class SimJsonTutorialBattleResult
{
	public int res = new int();
	public string msg = string.Empty;
	public int stat = new int();
	public int nextTutorialId = new int();
}

public class SimJsonTutorialBattleResultSerializer {
	
	public static string Serialize(SimJsonTutorialBattleResult __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTutorialBattleResult DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTutorialBattleResult();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTutorialBattleResult __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["res"] = ((long)__data.res);
		dictionary["msg"] = (__data.msg);
		dictionary["stat"] = ((long)__data.stat);
		dictionary["nextTutorialId"] = ((long)__data.nextTutorialId);

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTutorialBattleResult __data, DRAROTEC.SysJsonReader __reader)
	{
		
		// Each pass reads one key. Ending on EOF as well as on ObjectEnd stops the loop even when
		// the closing brace is missing.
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
				case "res":
				{
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "msg":
				{
					__data.msg = __reader.GetToken().GetString();
					break;
				}						
				case "stat":
				{
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "nextTutorialId":
				{
					// In the default unchecked context, a long such as 4294967298 would become 2
					// after this cast.
					__data.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				}							
				default:
				{
					// Keys that no case matches go to CheckOptionParams, along with this type's
					// name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTutorialBattleResult", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

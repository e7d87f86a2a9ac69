/*
 * Converts a tutorial battle parameter response between the object form and DRAROTEC JSON. It
 * holds a result code, a message, a status and a nested SimJsonBattleParameterData. On write, the
 * three plain fields go into a dictionary, and the nested value comes from
 * SimJsonBattleParameterDataSerializer. On read, the key loop fills the plain fields from single
 * value tokens. For the battleParameter key, it hands the shared reader to the nested deserializer
 * and then resumes where that deserializer stopped. Any absent keys leave the constructor defaults
 * in place.
 */
namespace Simulation
{

public class SimJsonTutorialBattleParameter
{
	public int res = new int();
	public string msg = string.Empty;
	public int stat = new int();
	public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
}

public class SimJsonTutorialBattleParameterSerializer {
	
	public static string Serialize(SimJsonTutorialBattleParameter __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonTutorialBattleParameter DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTutorialBattleParameter();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTutorialBattleParameter __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		dictionary["res"] = ((long)__data.res);
		dictionary["msg"] = (__data.msg);
		dictionary["stat"] = ((long)__data.stat);
		dictionary["battleParameter"] = SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter);

		return dictionary;
	}
	
	static void DeserializeAssignment(SimJsonTutorialBattleParameter __data, DRAROTEC.SysJsonReader __reader)
	{
		
		while(true) {
			var jt = __reader.GetToken();
			
			// ObjectBegin tokens are skipped, while ObjectEnd or EOF finishes this object's parse.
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
					// The value is read as a long and cast to int, so in the default unchecked
					// context it wraps around when out of int range.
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
				case "battleParameter":
				{				
					// This replaces the default nested instance with a newly parsed one that is
					// read from the same token stream.
					__data.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader);

					break;
				}							
				default:
				{
					// Unknown keys go to CheckOptionParams, tagged with this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTutorialBattleParameter", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation

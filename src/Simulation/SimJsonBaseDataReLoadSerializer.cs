/*
 * Reads and writes SimJsonBaseDataReLoad. It is a flat record of four strings: type, the hashes
 * before and after the request, and a status. Each key is matched and its following token is read
 * with GetString. Parsing stops at ObjectEnd or Empty. SerializeJsonData writes the same four keys
 * into a dictionary for Serialize.
 */
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary> Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBaseDataReLoadSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBaseDataReLoadSerializer
	{
		public static string Serialize(SimJsonBaseDataReLoad __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBaseDataReLoad DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBaseDataReLoad();
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				switch (token.GetString()) {
				// The JSON key "type" maps to the string field type. It is unrelated to the
				// token's own type member checked above.
				case "type": data.type = __reader.GetToken().GetString(); break;
				case "hash_before": data.hash_before = __reader.GetToken().GetString(); break;
				case "hash_after": data.hash_after = __reader.GetToken().GetString(); break;
				case "status": data.status = __reader.GetToken().GetString(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonBaseDataReLoad" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBaseDataReLoad __data)
		{
			var j = SysJsonData.CreateDictionary();
			j["type"] = __data.type;
			j["hash_before"] = __data.hash_before;
			j["hash_after"] = __data.hash_after;
			j["status"] = __data.status;
			// The key order matches the field order of the class.
			return j;
		}
	}
	
	
}

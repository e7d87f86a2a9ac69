/*
 * Reads and writes SimJsonBadgeInfo, the badge response envelope. The envelope holds res, msg and
 * stat plus a nested badgeData object. DeserializeJsonReader handles the top-level keys itself and
 * passes the shared reader to SimJsonBadgeDataSerializer for the nested object. SerializeJsonData
 * mirrors this by nesting that serializer's dictionary under "badgeData".
 */
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>バッジ情報 Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBadgeInfoSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBadgeInfoSerializer
	{
		public static string Serialize(SimJsonBadgeInfo __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBadgeInfo DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBadgeInfo();
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				switch (token.GetString()) {
				case "res": data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": data.msg = __reader.GetToken().GetString(); break;
				case "stat": data.stat = (int)__reader.GetToken().GetLong(); break;
				// The nested parser stops at the inner ObjectEnd, so this loop resumes at the next
				// outer key. If the key is absent, the default new SimJsonBadgeData stays.
				case "badgeData": data.badgeData = SimJsonBadgeDataSerializer.DeserializeJsonReader(__reader); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonBadgeInfo" ,token.GetString() , __reader ); break;
				}
			}
			// On Empty input this returns an object with res 0, msg "" and stat 0.
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBadgeInfo __data)
		{
			var j = SysJsonData.CreateDictionary();
			j["res"] = __data.res;
			j["msg"] = __data.msg;
			j["stat"] = __data.stat;
			// Stores the nested object as a nested SysJsonData from SerializeJsonData.
			j["badgeData"] = SimJsonBadgeDataSerializer.SerializeJsonData(__data.badgeData);
			return j;
		}
	}
	
	
}

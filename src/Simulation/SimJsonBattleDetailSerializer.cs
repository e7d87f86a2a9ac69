/*
 * Reads and writes SimJsonBattleDetail, the battle-result envelope carrying only res, msg and
 * stat. DeserializeJsonReader assigns the three known keys and passes any other key to the option
 * check. Parsing stops at ObjectEnd or Empty. SerializeJsonData writes the three fields into a
 * dictionary for Serialize.
 */
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>戦闘リザルトレスポンス Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBattleDetailSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBattleDetailSerializer
	{
		public static string Serialize(SimJsonBattleDetail __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBattleDetail DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBattleDetail();
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				switch (token.GetString()) {
				// "res": 0 stores 0. A missing key also leaves 0, so the two cases cannot be told
				// apart afterwards.
				case "res": data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": data.msg = __reader.GetToken().GetString(); break;
				case "stat": data.stat = (int)__reader.GetToken().GetLong(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonBattleDetail" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBattleDetail __data)
		{
			var j = SysJsonData.CreateDictionary();
			j["res"] = __data.res;
			j["msg"] = __data.msg;
			j["stat"] = __data.stat;
			return j;
		}
	}
	
	
}

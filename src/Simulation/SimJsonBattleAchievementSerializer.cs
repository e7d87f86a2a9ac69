/*
 * Reads and writes SimJsonBattleAchievement, whose only field is the int array justDamage.
 * DeserializeJsonReader finds the key and then collects numeric tokens until ArrayEnd or Empty.
 * SerializeJsonData adds each element under "justDamage", and Serialize renders the result.
 */
using System.Collections.Generic;
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>戦闘リザルト用の様々な実績 Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBattleAchievementSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBattleAchievementSerializer
	{
		public static string Serialize(SimJsonBattleAchievement __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBattleAchievement DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBattleAchievement();
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				switch (token.GetString()) {
				case "justDamage":
					{
						var a_justDamage = new List<int>();
						while (true) {
							// Unlike object arrays, each element token is itself the value;
							// ArrayBegin is skipped.
							var _token = __reader.GetToken();
							if (_token.type == SysJsonToken.Type.ArrayBegin) continue;
							if (_token.type == SysJsonToken.Type.ArrayEnd) break;
							if (_token.type == SysJsonToken.Type.Empty) break;
							// Each value is read as a long and narrowed to int. For example [3, 5]
							// gives justDamage = {3, 5}.
							a_justDamage.Add((int)_token.GetLong());
						}
						// A repeated key replaces the earlier array.
						data.justDamage = a_justDamage.ToArray();
					}
					break;
				default: SysJsonUtil.CheckOptionParams("SimJsonBattleAchievement" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBattleAchievement __data)
		{
			var j = SysJsonData.CreateDictionary();
			// With an empty array nothing is added under the key.
			foreach (var v_justDamage in __data.justDamage) {
				j["justDamage"].Add(v_justDamage);
			}
			return j;
		}
	}
	
	
}

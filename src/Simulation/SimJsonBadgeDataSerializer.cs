/*
 * Reads and writes SimJsonBadgeData, the flat object of badge counters and flags.
 * DeserializeJsonReader walks the reader's tokens until ObjectEnd or Empty and dispatches each key
 * string to the matching field. Booleans go through GetBool, and numbers go through GetLong with a
 * narrowing cast to int, except gvgStartTime, which stays long. SerializeJsonData writes all 23
 * fields into a SysJsonData dictionary, and Serialize renders that dictionary as a string. Because
 * the loop stops at the first ObjectEnd, SimJsonBadgeInfoSerializer can call DeserializeJsonReader
 * on a shared reader to parse a nested badgeData object.
 */
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary>バッジ情報 Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBadgeDataSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBadgeDataSerializer
	{
		public static string Serialize(SimJsonBadgeData __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBadgeData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBadgeData();
			while (true)
			{
				var token = __reader.GetToken();
				
				// Skipping ObjectBegin lets this reader start either before the opening brace or
				// just after it. A caller that consumed the brace still gets a full parse.
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				// A key seen twice keeps its last value. A key never seen keeps the initializer
				// default, 0 or false.
				switch (token.GetString()) {
				// For example "eventMission": 1 reads the long 1 and stores 1 as int.
				case "eventMission": data.eventMission = (int)__reader.GetToken().GetLong(); break;
				case "missionReward": data.missionReward = (int)__reader.GetToken().GetLong(); break;
				case "eventQuest": data.eventQuest = __reader.GetToken().GetBool(); break;
				case "newMonster": data.newMonster = (int)__reader.GetToken().GetLong(); break;
				case "fp": data.fp = (int)__reader.GetToken().GetLong(); break;
				case "shop": data.shop = __reader.GetToken().GetBool(); break;
				case "friendRequest": data.friendRequest = (int)__reader.GetToken().GetLong(); break;
				case "isFree": data.isFree = __reader.GetToken().GetBool(); break;
				case "freeTime": data.freeTime = (int)__reader.GetToken().GetLong(); break;
				case "isInvasion": data.isInvasion = __reader.GetToken().GetBool(); break;
				case "invasionTime": data.invasionTime = (int)__reader.GetToken().GetLong(); break;
				case "missionNo": data.missionNo = (int)__reader.GetToken().GetLong(); break;
				case "gift": data.gift = (int)__reader.GetToken().GetLong(); break;
				case "isFrog": data.isFrog = __reader.GetToken().GetBool(); break;
				case "guildScout": data.guildScout = __reader.GetToken().GetBool(); break;
				case "guildJoinRequest": data.guildJoinRequest = __reader.GetToken().GetBool(); break;
				case "guildLodge": data.guildLodge = __reader.GetToken().GetBool(); break;
				case "guildLog": data.guildLog = (int)__reader.GetToken().GetLong(); break;
				case "gvgStatus": data.gvgStatus = (int)__reader.GetToken().GetLong(); break;
				// Kept as long, so a value beyond the int range is stored whole here.
				case "gvgStartTime": data.gvgStartTime = __reader.GetToken().GetLong(); break;
				case "gvgMyMonster": data.gvgMyMonster = __reader.GetToken().GetBool(); break;
				case "gvgGuildLog": data.gvgGuildLog = (int)__reader.GetToken().GetLong(); break;
				case "pvp": data.pvp = __reader.GetToken().GetBool(); break;
				// Unknown keys are passed on together with the type name and the reader, instead
				// of being assigned.
				default: SysJsonUtil.CheckOptionParams("SimJsonBadgeData" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBadgeData __data)
		{
			// Every field is written each time, including defaults, so a default-constructed
			// object still produces all 23 keys.
			var j = SysJsonData.CreateDictionary();
			j["eventMission"] = __data.eventMission;
			j["missionReward"] = __data.missionReward;
			j["eventQuest"] = __data.eventQuest;
			j["newMonster"] = __data.newMonster;
			j["fp"] = __data.fp;
			j["shop"] = __data.shop;
			j["friendRequest"] = __data.friendRequest;
			j["isFree"] = __data.isFree;
			j["freeTime"] = __data.freeTime;
			j["isInvasion"] = __data.isInvasion;
			j["invasionTime"] = __data.invasionTime;
			j["missionNo"] = __data.missionNo;
			j["gift"] = __data.gift;
			j["isFrog"] = __data.isFrog;
			j["guildScout"] = __data.guildScout;
			j["guildJoinRequest"] = __data.guildJoinRequest;
			j["guildLodge"] = __data.guildLodge;
			j["guildLog"] = __data.guildLog;
			j["gvgStatus"] = __data.gvgStatus;
			j["gvgStartTime"] = __data.gvgStartTime;
			j["gvgMyMonster"] = __data.gvgMyMonster;
			j["gvgGuildLog"] = __data.gvgGuildLog;
			j["pvp"] = __data.pvp;
			return j;
		}
	}
}

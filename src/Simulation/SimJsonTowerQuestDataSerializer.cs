/*
 * Reads and writes SimJsonTowerQuestData with the DRAROTEC JSON types. DeserializeJsonReader takes
 * its tokens from a SysJsonReader shared with its caller. It can therefore parse a whole text on
 * its own or be handed the reader partway through, as the list deserializer does. It stops at the
 * first ObjectEnd or end of text and returns whatever fields were set by then. SerializeJsonData
 * writes one dictionary entry per field, and Serialize renders it as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTowerQuestDataSerializer
	{
		public static string Serialize(SimJsonTowerQuestData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTowerQuestData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTowerQuestData();
			// Each pass reads one key token and then its value token. An opening brace is skipped,
			// so the method works whether or not the caller already consumed it.
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "towerQuestId":
					// The long from GetLong is narrowed by an explicit cast. In the default
					// unchecked context a value past int range wraps, so 4294967297 becomes 1.
					data.towerQuestId = (int)__reader.GetToken().GetLong();
					break;
				case "frameId":
					data.frameId = (int)__reader.GetToken().GetLong();
					break;
				case "bannerId":
					data.bannerId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					data.title = __reader.GetToken().GetString();
					break;
				case "limit":
					data.limit = __reader.GetToken().GetString();
					break;
				case "unlockLimit":
					data.unlockLimit = __reader.GetToken().GetString();
					break;
				case "unlockByKey":
					data.unlockByKey = __reader.GetToken().GetBool();
					break;
				case "unlockFreeDetail":
					data.unlockFreeDetail = __reader.GetToken().GetString();
					break;
				case "isLock":
					data.isLock = __reader.GetToken().GetBool();
					break;
				case "unlockItemId":
					data.unlockItemId = (int)__reader.GetToken().GetLong();
					break;
				case "unlockItemNum":
					data.unlockItemNum = (int)__reader.GetToken().GetLong();
					break;
				case "unlockTime":
					data.unlockTime = __reader.GetToken().GetString();
					break;
				case "questData":
					// The same reader is passed on instead of a token, so the nested deserializer
					// consumes the object's tokens itself. This loop then continues from wherever
					// that call left the reader.
					data.questData = SimJsonQuestSimpleDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "friend":
					data.friend = __reader.GetToken().GetString();
					break;
				case "guildMember":
					data.guildMember = __reader.GetToken().GetString();
					break;
				case "scenario":
					data.scenario = __reader.GetToken().GetString();
					break;
				case "isUnreadScenario":
					data.isUnreadScenario = __reader.GetToken().GetBool();
					break;
				case "clearScenario":
					data.clearScenario = __reader.GetToken().GetString();
					break;
				case "isUnreadClearScenario":
					data.isUnreadClearScenario = __reader.GetToken().GetBool();
					break;
				case "enableReset":
					data.enableReset = __reader.GetToken().GetBool();
					break;
				case "floor":
					data.floor = (int)__reader.GetToken().GetLong();
					break;
				case "bestFloor":
					data.bestFloor = (int)__reader.GetToken().GetLong();
					break;
				case "clearTime":
					data.clearTime = (int)__reader.GetToken().GetLong();
					break;
				case "isSatisfied":
					data.isSatisfied = __reader.GetToken().GetBool();
					break;
				case "qualify":
					data.qualify = __reader.GetToken().GetString();
					break;
				case "towerName":
					data.towerName = __reader.GetToken().GetString();
					break;
				default:
					// An unrecognised key goes to CheckOptionParams with this type's name and the
					// reader just after the key. The loop then reads its next token as a key.
					SysJsonUtil.CheckOptionParams("SimJsonTowerQuestData",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTowerQuestData __data)
		{
			// Each key written here has a matching case in DeserializeJsonReader, so a new field
			// needs an entry in both places.
			var sysd_14	= SysJsonData.CreateDictionary();
			sysd_14["towerQuestId"]	= (SysJsonData)(__data.towerQuestId);
			sysd_14["frameId"]	= (SysJsonData)(__data.frameId);
			sysd_14["bannerId"]	= (SysJsonData)(__data.bannerId);
			sysd_14["title"]	= (SysJsonData)(__data.title);
			sysd_14["limit"]	= (SysJsonData)(__data.limit);
			sysd_14["unlockLimit"]	= (SysJsonData)(__data.unlockLimit);
			sysd_14["unlockByKey"]	= (SysJsonData)(__data.unlockByKey);
			sysd_14["unlockFreeDetail"]	= (SysJsonData)(__data.unlockFreeDetail);
			sysd_14["isLock"]	= (SysJsonData)(__data.isLock);
			sysd_14["unlockItemId"]	= (SysJsonData)(__data.unlockItemId);
			sysd_14["unlockItemNum"]	= (SysJsonData)(__data.unlockItemNum);
			sysd_14["unlockTime"]	= (SysJsonData)(__data.unlockTime);
			sysd_14["questData"]	= (SysJsonData)(SimJsonQuestSimpleDataSerializer.Serialize(__data.questData));
			sysd_14["friend"]	= (SysJsonData)(__data.friend);
			sysd_14["guildMember"]	= (SysJsonData)(__data.guildMember);
			sysd_14["scenario"]	= (SysJsonData)(__data.scenario);
			sysd_14["isUnreadScenario"]	= (SysJsonData)(__data.isUnreadScenario);
			sysd_14["clearScenario"]	= (SysJsonData)(__data.clearScenario);
			sysd_14["isUnreadClearScenario"]	= (SysJsonData)(__data.isUnreadClearScenario);
			sysd_14["enableReset"]	= (SysJsonData)(__data.enableReset);
			sysd_14["floor"]	= (SysJsonData)(__data.floor);
			sysd_14["bestFloor"]	= (SysJsonData)(__data.bestFloor);
			sysd_14["clearTime"]	= (SysJsonData)(__data.clearTime);
			sysd_14["isSatisfied"]	= (SysJsonData)(__data.isSatisfied);
			sysd_14["qualify"]	= (SysJsonData)(__data.qualify);
			sysd_14["towerName"]	= (SysJsonData)(__data.towerName);
			return sysd_14;
		}
	}
}

/*
 * Converts SimJsonItemBaseData to and from DRAROTEC JSON. The reader loop matches seven flat keys,
 * reading integers through GetLong with an int cast and strings through GetString, and the writer
 * emits the same keys with integers widened to long. No value is nested, so each key's value is
 * exactly one token.
 */
using DRAROTEC;

namespace Simulation
{
	//! アイテム基本データ
	public class SimJsonItemBaseDataSerializer
	{
		public static string Serialize(SimJsonItemBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonItemBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonItemBaseData __self = new SimJsonItemBaseData();

			while (true)
			{
				var token = __reader.GetToken();

				if (DRAROTEC.SysJsonToken.Type.ObjectBegin == token.type)
				{
					continue;
				}
				else if (DRAROTEC.SysJsonToken.Type.ObjectEnd == token.type)
				{
					break;
				}
				else if (DRAROTEC.SysJsonToken.Type.Eof == token.type)
				{ // 不正な形式なので、強制的に終了します
					break;
				}

				switch (token.GetString())
				{
				case "id":	// ID
					// id, tab, priority and show take the integer path; a value outside the int
					// range does not survive the cast.
					__self.id = (int)__reader.GetToken().GetLong();
					break;
				case "name":	// 名称
					__self.name = __reader.GetToken().GetString();
					break;
				case "unit":	// 単位
					__self.unit = __reader.GetToken().GetString();
					break;
				case "info":	// 説明文
					__self.info = __reader.GetToken().GetString();
					break;
				case "tab":	// 所属するタブ
					__self.tab = (int)__reader.GetToken().GetLong();
					break;
				case "priority":	// 表示優先度
					__self.priority = (int)__reader.GetToken().GetLong();
					break;
				case "show":	// 表示中フラグ
					__self.show = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys are handed to SysJsonUtil.CheckOptionParams rather than stored.
					SysJsonUtil.CheckOptionParams("SimJsonItemBaseData", token.GetString(), __reader);
					break;
				}
			}

			return __self;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonItemBaseData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			// Every key written here has a matching case in the reader, so a record written and
			// read back fills all seven fields with the same values.
			jsonData["id"] = (long)__data.id;
			jsonData["name"] = __data.name;
			jsonData["unit"] = __data.unit;
			jsonData["info"] = __data.info;
			jsonData["tab"] = (long)__data.tab;
			jsonData["priority"] = (long)__data.priority;
			jsonData["show"] = (long)__data.show;

			return jsonData;
		}
	}
}

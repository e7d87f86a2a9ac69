/*
 * Converts SimJsonItemData, an id and a count, to and from DRAROTEC JSON using the same token loop
 * as the other record serializers.
 */
using DRAROTEC;

namespace Simulation
{
	//! アイテム個別データ
	public class SimJsonItemDataSerializer
	{
		public static string Serialize(SimJsonItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		/// <summary>
		/// Reads until the object's closing brace or end of input. A missing id or num stays 0,
		/// since neither field has an initializer.
		/// </summary>
		public static SimJsonItemData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonItemData __self = new SimJsonItemData();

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
					__self.id = (int)__reader.GetToken().GetLong();
					break;
				case "num":	// 数量
					__self.num = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonItemData", token.GetString(), __reader);
					break;
				}
			}

			return __self;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonItemData __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();

			// Both ints are widened to long, so reading back with GetLong and the int cast returns
			// the same values.
			jsonData["id"] = (long)__data.id;
			jsonData["num"] = (long)__data.num;

			return jsonData;
		}
	}
}

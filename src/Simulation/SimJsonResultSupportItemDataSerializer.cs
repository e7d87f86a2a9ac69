/*
 * Converts SimJsonResultSupportItemData (an item id, a message and two boolean flags) to and from
 * JSON. The reader loop fills a new instance key by key. The writer puts the same four keys into a
 * dictionary that Serialize renders as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonResultSupportItemDataSerializer
	{
		public static string Serialize(SimJsonResultSupportItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonResultSupportItemData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonResultSupportItemData __output = new SimJsonResultSupportItemData();
			while(true)
			{
				SysJsonToken __token = __reader.GetToken();
				if(__token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if(__token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if(__token.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				// Each recognized key reads one value token. The two flags use GetBool and the id
				// uses GetLong narrowed to int.
				switch(__token.GetString())
				{
				case "itemId":
					{
						__output.itemId = (int)(__reader.GetToken().GetLong());
					}
					break;
				case "message":
					{
						__output.message = (__reader.GetToken().GetString());
					}
					break;
				case "isGoldUp":
					{
						__output.isGoldUp = (__reader.GetToken().GetBool());
					}
					break;
				case "isExpUp":
					{
						__output.isExpUp = (__reader.GetToken().GetBool());
					}
					break;
				// Unrecognized keys go to SysJsonUtil.CheckOptionParams with this type's name, and
				// no field is changed for them.
				default:
					{
						 SysJsonUtil.CheckOptionParams("SimJsonResultSupportItemData", __token.GetString(), __reader);
					}
					break;
				}
			}
			return __output;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonResultSupportItemData __data)
		{
			SysJsonData __output = SysJsonData.CreateDictionary();
			__output["itemId"] = (long)(__data.itemId);
			__output["message"] = (__data.message);
			// Booleans are stored directly, while the id is widened to long like the other int
			// fields in these serializers.
			__output["isGoldUp"] = (__data.isGoldUp);
			__output["isExpUp"] = (__data.isExpUp);
			return __output;
		}
	}
}

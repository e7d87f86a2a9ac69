/*
 * Reads and writes SimJsonTipsBaseData with the DRAROTEC JSON types. Deserializing walks the
 * reader's tokens until ObjectEnd or end of text and assigns two strings and two integers by key.
 * Serializing puts the same four keys into one dictionary, and Serialize renders it as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTipsBaseDataSerializer
	{
		public static string Serialize(SimJsonTipsBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTipsBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTipsBaseData();
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				// Matching is by key string, so the order of keys in the text does not matter, and
				// neither does the order of these cases.
				switch(token.GetString())
				{
				case "title":
					data.title = __reader.GetToken().GetString();
					break;
				case "text":
					data.text = __reader.GetToken().GetString();
					break;
				case "timing":
					data.timing = (int)__reader.GetToken().GetLong();
					break;
				case "pictureId":
					data.pictureId = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Any other key is passed to CheckOptionParams with this type's name and the
					// reader, which then sits just after that key.
					SysJsonUtil.CheckOptionParams("SimJsonTipsBaseData",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTipsBaseData __data)
		{
			var sysd_13	= SysJsonData.CreateDictionary();
			sysd_13["title"]	= (SysJsonData)(__data.title);
			sysd_13["text"]	= (SysJsonData)(__data.text);
			sysd_13["timing"]	= (SysJsonData)(__data.timing);
			sysd_13["pictureId"]	= (SysJsonData)(__data.pictureId);
			return sysd_13;
		}
	}
}

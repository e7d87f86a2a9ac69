/*
 * Reads and writes SimJsonBannerData, a flat banner record with four strings and two ints. The
 * reader loop maps each key to its field and takes the following token as the value. It stops at
 * ObjectEnd or Empty. SerializeJsonData writes all six fields into a dictionary that Serialize
 * renders as text.
 */
using System.Text;
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<summary> Seriealizer</summary>
	///	<generate>
	///		<Serializer name="SimJsonBannerDataSerializer" type="SimSerializer.Type.Serializer" />
	///	</generate>
	//-------------------------------------------------------------------------
	public class SimJsonBannerDataSerializer
	{
		public static string Serialize(SimJsonBannerData __data)
		{
			return SerializeJsonData(__data).ToString( true , true );
		}
		
		public static SimJsonBannerData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonBannerData();
			while (true)
			{
				var token = __reader.GetToken();
				
				if (token.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token.type == SysJsonToken.Type.ObjectEnd) break;
				if (token.type == SysJsonToken.Type.Empty) break;
				switch (token.GetString()) {
				case "filename": data.filename = __reader.GetToken().GetString(); break;
				case "hash": data.hash = __reader.GetToken().GetString(); break;
				case "url": data.url = __reader.GetToken().GetString(); break;
				// jump and jumpParam are read as long and narrowed to int. For example
				// "jumpParam": 1203 stores 1203.
				case "jump": data.jump = (int)__reader.GetToken().GetLong(); break;
				case "jumpParam": data.jumpParam = (int)__reader.GetToken().GetLong(); break;
				case "text": data.text = __reader.GetToken().GetString(); break;
				// Unknown keys go to the option check with this type's name and do not change any
				// field.
				default: SysJsonUtil.CheckOptionParams("SimJsonBannerData" ,token.GetString() , __reader ); break;
				}
			}
			return data;
		}
		
		public static SysJsonData SerializeJsonData(SimJsonBannerData __data)
		{
			var j = SysJsonData.CreateDictionary();
			j["filename"] = __data.filename;
			j["hash"] = __data.hash;
			j["url"] = __data.url;
			j["jump"] = __data.jump;
			j["jumpParam"] = __data.jumpParam;
			j["text"] = __data.text;
			// Strings are written as they stand, so an unset field is written as "".
			return j;
		}
	}
	
	
}

/*
 * Converts bonus entries between JSON and SimJsonGvGBonusData objects. Serialize renders the
 * dictionary built by SerializeJsonData as text. DeserializeJsonReader fills a fresh object by
 * reading tokens from a SysJsonReader until the object closes.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGBonusDataSerializer
	{
		public static string Serialize( SimJsonGvGBonusData __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGBonusData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGBonusData o = new SimJsonGvGBonusData();
			// Keys may come in any order. A key that never appears keeps its default, and a
			// repeated key ends with its last value. A null token in place of the object returns
			// an all-default instance.
			for( ;; ) {
				SysJsonToken token = __reader.GetToken();
				if ( token.type==SysJsonToken.Type.ObjectBegin ) continue;
				if ( token.type==SysJsonToken.Type.ObjectEnd ) break;
				if ( token.type==SysJsonToken.Type.Null ) break;
	
				switch ( token.GetString() ) {
	
				case "iconId":
					o.iconId = (int)__reader.GetToken().GetLong();
					break;
	
				case "title":
					o.title = __reader.GetToken().GetString();
					break;
	
				case "text":
					o.text = __reader.GetToken().GetString();
					break;
	
				case "rate":
					o.rate = __reader.GetToken().GetString();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGBonusData", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGBonusData __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["iconId"] = (SysJsonData)(long)__data.iconId;
			__json["title"] = (SysJsonData)__data.title;
			__json["text"] = (SysJsonData)__data.text;
			__json["rate"] = (SysJsonData)__data.rate;
			return __json;
		}
	}
}

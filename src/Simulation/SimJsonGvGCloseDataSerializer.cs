/*
 * Translates SimJsonGvGCloseData to and from JSON with no nested types. DeserializeJsonReader
 * fills a fresh object key by key from a SysJsonReader. SerializeJsonData writes all eleven fields
 * into a new dictionary, which Serialize renders as text.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGCloseDataSerializer
	{
		public static string Serialize( SimJsonGvGCloseData __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGCloseData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGCloseData o = new SimJsonGvGCloseData();
			// The loop stops at the object's end or at a null token. Unknown keys are handed to
			// SysJsonUtil.CheckOptionParams with the type name. Keys absent from the input keep
			// their defaults, 0 or empty.
			for( ;; ) {
				SysJsonToken token = __reader.GetToken();
				if ( token.type==SysJsonToken.Type.ObjectBegin ) continue;
				if ( token.type==SysJsonToken.Type.ObjectEnd ) break;
				if ( token.type==SysJsonToken.Type.Null ) break;
	
				switch ( token.GetString() ) {
	
				case "rank":
					o.rank = __reader.GetToken().GetString();
					break;

				case "rankPoint":
					// Numbers arrive as long and are narrowed to int. Unless the build enables
					// overflow checking, a value outside the int range keeps only its low 32 bits,
					// so 4294967297 reads back as 1.
					o.rankPoint = (int)__reader.GetToken().GetLong();
					break;

				case "nextRankPoint":
					o.nextRankPoint = (int)__reader.GetToken().GetLong();
					break;

				case "guildPoint":
					o.guildPoint = (int)__reader.GetToken().GetLong();
					break;

				case "numWin":
					o.numWin = (int)__reader.GetToken().GetLong();
					break;

				case "continueWin":
					o.continueWin = (int)__reader.GetToken().GetLong();
					break;

				case "maxContinueWin":
					o.maxContinueWin = (int)__reader.GetToken().GetLong();
					break;

				case "title":
					o.title = __reader.GetToken().GetString();
					break;

				case "startTime":
					// startTime and endTime stay long on both read and write, so they round-trip
					// without narrowing.
					o.startTime = __reader.GetToken().GetLong();
					break;

				case "endTime":
					o.endTime = __reader.GetToken().GetLong();
					break;

				case "bannerId":
					o.bannerId = (int)__reader.GetToken().GetLong();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGCloseData", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGCloseData __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["rank"] = (SysJsonData)__data.rank;
			__json["rankPoint"] = (SysJsonData)(long)__data.rankPoint;
			__json["nextRankPoint"] = (SysJsonData)(long)__data.nextRankPoint;
			__json["guildPoint"] = (SysJsonData)(long)__data.guildPoint;
			__json["numWin"] = (SysJsonData)(long)__data.numWin;
			__json["continueWin"] = (SysJsonData)(long)__data.continueWin;
			__json["maxContinueWin"] = (SysJsonData)(long)__data.maxContinueWin;
			__json["title"] = (SysJsonData)__data.title;
			__json["startTime"] = (SysJsonData)__data.startTime;
			__json["endTime"] = (SysJsonData)__data.endTime;
			__json["bannerId"] = (SysJsonData)(long)__data.bannerId;
			return __json;
		}
	}
}

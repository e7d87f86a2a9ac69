/*
 * Converts a single log entry to and from JSON. The log-info serializer calls
 * DeserializeJsonReader once per element of its log array, and calls Serialize once per element
 * when writing.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGLogDataSerializer
	{
		public static string Serialize( SimJsonGvGLogData __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGLogData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGLogData o = new SimJsonGvGLogData();
			for( ;; ) {
				SysJsonToken token = __reader.GetToken();
				if ( token.type==SysJsonToken.Type.ObjectBegin ) continue;
				if ( token.type==SysJsonToken.Type.ObjectEnd ) break;
				if ( token.type==SysJsonToken.Type.Null ) break;
	
				switch ( token.GetString() ) {
	
				case "id":
					// id and time stay long both ways. category is narrowed from long to int on
					// read and widened back to long on write.
					o.id = __reader.GetToken().GetLong();
					break;
	
				case "category":
					o.category = (int)__reader.GetToken().GetLong();
					break;

				case "text":
					o.text = __reader.GetToken().GetString();
					break;

				case "time":
					o.time = __reader.GetToken().GetLong();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGLogData", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGLogData __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["id"] = (SysJsonData)__data.id;
			__json["category"] = (SysJsonData)(long)__data.category;
			__json["text"] = (SysJsonData)__data.text;
			__json["time"] = (SysJsonData)__data.time;
			return __json;
		}
	}
}

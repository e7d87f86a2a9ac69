/*
 * Maps a log-info response to and from JSON. Reading fills scalar fields directly and builds the
 * log array through SimJsonGvGLogDataSerializer. Writing emits res, msg and stat, then the log
 * elements, then lastLogId, all into one dictionary that Serialize renders as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGLogInfoSerializer
	{
		public static string Serialize( SimJsonGvGLogInfo __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGLogInfo DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGLogInfo o = new SimJsonGvGLogInfo();
			for( ;; ) {
				SysJsonToken token = __reader.GetToken();
				if ( token.type==SysJsonToken.Type.ObjectBegin ) continue;
				if ( token.type==SysJsonToken.Type.ObjectEnd ) break;
				if ( token.type==SysJsonToken.Type.Null ) break;
	
				switch ( token.GetString() ) {
	
				case "res":
					o.res = (int)__reader.GetToken().GetLong();
					break;
	
				case "msg":
					o.msg = __reader.GetToken().GetString();
					break;
	
				case "stat":
					o.stat = (int)__reader.GetToken().GetLong();
					break;
	
				case "log":
					List<SimJsonGvGLogData> log = new List<SimJsonGvGLogData>();
					// The array's opening token is skipped, and its closing token or a null ends
					// the loop. Every other token is consumed as an element start before the
					// element parser runs, so [{..},{..},{..}] gives three entries.
					for( ;; ) {
						SysJsonToken child_token = __reader.GetToken();
						if ( child_token.type==SysJsonToken.Type.ArrayBegin ) continue;
						if ( child_token.type==SysJsonToken.Type.ArrayEnd ) break;
						if ( child_token.type==SysJsonToken.Type.Null ) break;
						log.Add( SimJsonGvGLogDataSerializer.DeserializeJsonReader( __reader ) );
					}
					o.log = log.ToArray();
					break;

				case "lastLogId":
					o.lastLogId = __reader.GetToken().GetLong();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGLogInfo", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGLogInfo __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["res"] = (SysJsonData)(long)__data.res;
			__json["msg"] = (SysJsonData)__data.msg;
			__json["stat"] = (SysJsonData)(long)__data.stat;
			// Each entry is rendered to text by Serialize, and the string is converted to
			// SysJsonData before appending; with no entries the log key is never touched.
			foreach ( SimJsonGvGLogData this_log in __data.log ) {
				__json["log"].Add( (SysJsonData)SimJsonGvGLogDataSerializer.Serialize( this_log ) );
			}

			__json["lastLogId"] = (SysJsonData)__data.lastLogId;
			return __json;
		}
	}
}

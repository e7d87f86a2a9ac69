/*
 * Maps a formation-change response to and from JSON, handing each formation element to
 * SimJsonGvGFormationDataSerializer in both directions. DeserializeJsonReader walks the reader
 * token by token, taking each non-structural token as a key and reading its value from the next
 * token. SerializeJsonData builds a dictionary that Serialize turns into text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGChangeFormationSerializer
	{
		public static string Serialize( SimJsonGvGChangeFormation __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGChangeFormation DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGChangeFormation o = new SimJsonGvGChangeFormation();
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
	
				case "formation":
					List<SimJsonGvGFormationData> formation = new List<SimJsonGvGFormationData>();
					// Any token other than array begin, array end or null is taken as the opening
					// of an element and consumed here, so the element parser reads on from the
					// next token. For [{...},{...}] this yields two entries, and a null or empty
					// array leaves an empty, non-null array.
					for( ;; ) {
						SysJsonToken child_token = __reader.GetToken();
						if ( child_token.type==SysJsonToken.Type.ArrayBegin ) continue;
						if ( child_token.type==SysJsonToken.Type.ArrayEnd ) break;
						if ( child_token.type==SysJsonToken.Type.Null ) break;
						formation.Add( SimJsonGvGFormationDataSerializer.DeserializeJsonReader( __reader ) );
					}
					o.formation = formation.ToArray();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGChangeFormation", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGChangeFormation __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["res"] = (SysJsonData)(long)__data.res;
			__json["msg"] = (SysJsonData)__data.msg;
			__json["stat"] = (SysJsonData)(long)__data.stat;
			// With an empty array the loop body never runs, so the formation key is never touched
			// here.
			foreach ( SimJsonGvGFormationData this_formation in __data.formation ) {
				// Each element is serialized to a nested SysJsonData object before being appended.
				__json["formation"].Add( SimJsonGvGFormationDataSerializer.SerializeJsonData( this_formation ) );
			}

			return __json;
		}
	}
}

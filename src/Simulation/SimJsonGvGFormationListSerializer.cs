/*
 * Maps a formation-list response to and from JSON. Both arrays use the same loop pattern:
 * formation elements go through SimJsonGvGFormationDataSerializer and monster elements through
 * SimJsonGvGQuestMonsterInfoSerializer. Scalar fields are read and written directly.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGFormationListSerializer
	{
		public static string Serialize( SimJsonGvGFormationList __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGFormationList DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGFormationList o = new SimJsonGvGFormationList();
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
					// Structural tokens frame the array: the opening token is skipped, and the
					// closing token or null ends it. Any other token is consumed as an element's
					// opening before the element parser reads on. A missing or null array
					// therefore leaves an empty array.
					for( ;; ) {
						SysJsonToken child_token = __reader.GetToken();
						if ( child_token.type==SysJsonToken.Type.ArrayBegin ) continue;
						if ( child_token.type==SysJsonToken.Type.ArrayEnd ) break;
						if ( child_token.type==SysJsonToken.Type.Null ) break;
						formation.Add( SimJsonGvGFormationDataSerializer.DeserializeJsonReader( __reader ) );
					}
					o.formation = formation.ToArray();
					break;

				case "monster":
					// The monster array uses the same framing, so entries keep their input order.
					List<SimJsonGvGQuestMonsterInfo> monster = new List<SimJsonGvGQuestMonsterInfo>();
					for( ;; ) {
						SysJsonToken child_token = __reader.GetToken();
						if ( child_token.type==SysJsonToken.Type.ArrayBegin ) continue;
						if ( child_token.type==SysJsonToken.Type.ArrayEnd ) break;
						if ( child_token.type==SysJsonToken.Type.Null ) break;
						monster.Add( SimJsonGvGQuestMonsterInfoSerializer.DeserializeJsonReader( __reader ) );
					}
					o.monster = monster.ToArray();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGFormationList", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGFormationList __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			__json["res"] = (SysJsonData)(long)__data.res;
			__json["msg"] = (SysJsonData)__data.msg;
			__json["stat"] = (SysJsonData)(long)__data.stat;
			foreach ( SimJsonGvGFormationData this_formation in __data.formation ) {
				// Each element goes through Serialize, so it is rendered to text first, and that
				// string is converted to SysJsonData before being appended.
				__json["formation"].Add( (SysJsonData)SimJsonGvGFormationDataSerializer.Serialize( this_formation ) );
			}

			// Monster entries follow the same text-then-convert path; an empty array leaves the
			// monster key untouched.
			foreach ( SimJsonGvGQuestMonsterInfo this_monster in __data.monster ) {
				__json["monster"].Add( (SysJsonData)SimJsonGvGQuestMonsterInfoSerializer.Serialize( this_monster ) );
			}

			return __json;
		}
	}
}

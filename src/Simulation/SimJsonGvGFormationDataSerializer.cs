/*
 * Converts one formation entry to and from JSON, delegating the nested breed object to
 * SimJsonBreedMonsterDataSerializer in both directions. The formation array loops of the
 * change-formation and formation-list serializers call it once per element.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGFormationDataSerializer
	{
		public static string Serialize( SimJsonGvGFormationData __data )
		{
			return SerializeJsonData(__data).ToString( true, true );
		}
	
		public static SimJsonGvGFormationData DeserializeJsonReader( SysJsonReader __reader )
		{
			SimJsonGvGFormationData o = new SimJsonGvGFormationData();
			for( ;; ) {
				SysJsonToken token = __reader.GetToken();
				if ( token.type==SysJsonToken.Type.ObjectBegin ) continue;
				if ( token.type==SysJsonToken.Type.ObjectEnd ) break;
				if ( token.type==SysJsonToken.Type.Null ) break;
	
				switch ( token.GetString() ) {
	
				case "breed":
					// The breed parser is given the same reader and consumes the nested object's
					// tokens, so when it returns the loop resumes at this object's next key. A
					// breed key replaces the default instance created by the constructor.
					o.breed = SimJsonBreedMonsterDataSerializer.DeserializeJsonReader( __reader );
					break;
	
				case "userId":
					o.userId = (int)__reader.GetToken().GetLong();
					break;

				case "hunter":
					o.hunter = __reader.GetToken().GetString();
					break;
	
				case "position":
					o.position = (int)__reader.GetToken().GetLong();
					break;

				default:
					SysJsonUtil.CheckOptionParams( "SimJsonGvGFormationData", token.GetString(), __reader );
					break;
				}
			}
			return o;
		}
	
		public static SysJsonData SerializeJsonData( SimJsonGvGFormationData __data )
		{
			SysJsonData __json = SysJsonData.CreateDictionary();
	
			// Breed is written as a nested object.
			__json["breed"] = SimJsonBreedMonsterDataSerializer.SerializeJsonData( __data.breed );
			__json["userId"] = (SysJsonData)(long)__data.userId;
			__json["hunter"] = (SysJsonData)__data.hunter;
			__json["position"] = (SysJsonData)(long)__data.position;
			return __json;
		}
	}
}
